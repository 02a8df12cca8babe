/*
 * Links teleporters that share a channel. A Teleportable entering one is sent to a random partner,
 * deactivated for the trip and released there with its old velocity, while its effect sprite flies
 * across. The partner list is rebuilt at start and on each game start. Arrivals are kept in a
 * recently-teleported list until they move away, so they do not bounce straight back. One-way
 * teleporters switch off after sending or receiving, and a game reset switches them on again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Teleporter : MonoBehaviour {
  [SerializeField]
  private VariableSound sound;
  [SerializeField]
  private int channel = 1;
  [SerializeField]
  private TeleporterColors teleporterColors;
  [SerializeField]
  private bool oneWay;
  /// <summary>
  /// Distance a received object must reach from this teleporter before it can be sent again.
  /// </summary>
  private const float rangeToLeave = 0.4f;
  /// <summary>
  /// Objects that just arrived here. The object lands on this teleporter's trigger and is then
  /// reactivated, and this list stops that from sending it off again.
  /// </summary>
  private List<Teleportable> recentlyTeleportedPlanets = new List<Teleportable> ();
  private List<Teleporter> teleporters;
  private Animator animator;
  private readonly int portalActiveId = Animator.StringToHash ("active");
  private bool disabled;
  private Game game;
  private Coroutine checkPlanetsRangeRoutine;

  private void Start () {
    game = Game.instance;
    game.OnGameReset += OnGameReset;
    game.OnGameStarted += FindOtherTeleporters;
    FindOtherTeleporters ();
    AdjustColors ();
    animator = GetComponent<Animator> ();
    animator.SetBool (portalActiveId, true);
  }

  private void OnDestroy () {
    if (game != null) {
      game.OnGameReset -= OnGameReset;
      game.OnGameStarted -= FindOtherTeleporters;
    }
  }

  private void OnGameReset () {
    disabled = false;
    animator.SetBool (portalActiveId, true);
  }

  public void AdjustColors () {
    // Channel 1 maps to Colors[0], so channel must be between 1 and Colors.Count.
    GetComponent<SpriteRenderer> ().color = teleporterColors.Colors[channel - 1];
  }

  private void FindOtherTeleporters () {
    // Finds every teleporter on the same channel except this one. An empty result means entering
    // this teleporter does nothing.
    teleporters = FindObjectsOfType<Teleporter> ().Where (t => t.channel == channel).ToList ();
    if (teleporters.Contains (this)) {
      teleporters.Remove (this);
    }
  }

  private void OnTriggerEnter2D (Collider2D other) {
    if (disabled) {
      return;
    }

    if (teleporters == null) {
      return;
    }

    if (teleporters.Count == 0) {
      return;
    }

    Teleportable teleportable = other.GetComponent<Teleportable> ();
    // Blocked when CanTeleport is false, for example for an object already in its goal.
    if (teleportable != null && teleportable.CanTeleport && !recentlyTeleportedPlanets.Contains (teleportable)) {
      SendPlanet (teleportable);
    }
  }

  public void SendPlanet (Teleportable planet) {
    SoundSpawner.Instance.PlaySound (sound, GameInformation.Instance.GlobalVolumeEffects);
    // The partner is chosen by integer Random.Range with an exclusive upper bound, so any index in
    // the list can be picked.
    int randomTeleporter = Random.Range (0, teleporters.Count);
    teleporters[randomTeleporter].RecievePlanet (planet, transform.position);
    // A one-way teleporter stops sending after its first use, until OnGameReset.
    if (oneWay) {
      disabled = true;
      animator.SetBool (portalActiveId, false);
    }
  }

  public void RecievePlanet (Teleportable planet, Vector3 origin) {
    // Only one range check runs per teleporter. The restarted routine checks every object in the
    // list, including the new one.
    if (checkPlanetsRangeRoutine != null) {
      StopCoroutine (checkPlanetsRangeRoutine);
    }
    recentlyTeleportedPlanets.Add (planet);
    checkPlanetsRangeRoutine = StartCoroutine (CheckPlanetsRangeRoutine ());
    planet.transform.position = transform.position;
    // The velocity is read before deactivation and restored when the object is released.
    Vector2 cachedvelocity = planet.GetComponent<Rigidbody2D> ().velocity;
    planet.gameObject.SetActive (false);
    StartCoroutine (ReleasePlanetAfterDelay (planet, cachedvelocity, origin));
  }

  private IEnumerator ReleasePlanetAfterDelay (Teleportable planet, Vector2 cachedvelocity, Vector3 origin) {
    planet.Visible = true;
    Transform teleporteffect = planet.TeleportingObject.transform;
    teleporteffect.position = origin;
    teleporteffect.LookAt (transform);
    float distancetotravel = Vector3.Distance (teleporteffect.position, transform.position);
    // The effect moves 30 units per second toward this teleporter and stops once within 0.5. From
    // 6 units away it takes about 5.5 / 30 ≈ 0.18 s.
    while (distancetotravel > 0.5f) {
      float distancethisframe = Time.deltaTime * 30f;
      teleporteffect.position += teleporteffect.forward * distancethisframe;
      distancetotravel -= distancethisframe;
      yield return null;
    }
    planet.Visible = false;
    planet.gameObject.SetActive (true);
    planet.GetComponent<Rigidbody2D> ().velocity = cachedvelocity;

    // A one-way teleporter also shuts after receiving; its animator turns off 0.5 s later.
    if (oneWay) {
      disabled = true;
      yield return new WaitForSeconds (0.5f);
      animator.SetBool (portalActiveId, false);
    }
  }

  private void OnTriggerExit2D (Collider2D other) { }

  /// <summary>
  /// Waits a frame, then checks each frame for a recently sent object that is at least rangeToLeave
  /// away. The routine exits right after removing one and starts a fresh copy, so the foreach never
  /// continues over the changed list.
  /// </summary>
  private IEnumerator CheckPlanetsRangeRoutine () {
    yield return null;
    while (true) {
      foreach (Teleportable planet in recentlyTeleportedPlanets) {
        float distance = Vector2.Distance (planet.transform.position, transform.position);
        if (distance >= rangeToLeave) {
          recentlyTeleportedPlanets.Remove (planet);
          checkPlanetsRangeRoutine = StartCoroutine (CheckPlanetsRangeRoutine ());
          yield break;
        }
      }
      yield return null;
    }
  }
}
