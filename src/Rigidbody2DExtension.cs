/*
 * Extension methods that push a 2D body away from a point with a force that fades linearly to zero
 * at the radius. The second overload adds an upward push.
 */
using UnityEngine;

public static class Rigidbody2DExtension {
    public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius) {
        // With radius 10 and distance 4 the factor is 0.6, so a force of 100 becomes 60 away from
        // the point. A body exactly at the point gets no push.
        Vector3 dir = (body.transform.position - explosionPosition);
        // Beyond the radius the factor stays at 0, so the body is not pushed.
        float wearoff = Mathf.Max(0, 1 - (dir.magnitude / explosionRadius));
        body.AddForce(dir.normalized * explosionForce * wearoff);
    }

    public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius, float upliftModifier) {
        var dir = (body.transform.position - explosionPosition);
        float wearoff = Mathf.Max(0, 1 - (dir.magnitude / explosionRadius));
        Vector3 baseForce = dir.normalized * explosionForce * wearoff;
        body.AddForce(baseForce);

        // The uplift ignores distance: upliftModifier 2 with radius 10 gives 0.8, so a force of
        // 100 adds 80 upward.
        float upliftWearoff = 1 - upliftModifier / explosionRadius;
        Vector3 upliftForce = Vector2.up * explosionForce * upliftWearoff;
        body.AddForce(upliftForce);
    }
}
