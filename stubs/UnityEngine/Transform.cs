// Stand-in for the Unity engine (UnityEngine): Transform and RectTransform (hierarchy with TRS math).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 lp;
		internal Quaternion lr = Quaternion.identity;
		internal Vector3 ls = Vector3.one;
		internal Transform par;
		internal readonly List<Transform> kids = new List<Transform>();

		public Vector3 localPosition { get { return lp; } set { lp = value; } }

		public Quaternion localRotation { get { return lr; } set { lr = value; } }

		public Vector3 localScale { get { return ls; } set { ls = value; } }

		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return (object)par == null ? lp : par.TransformPoint(lp); }
			set { lp = (object)par == null ? value : par.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)par == null ? lr : par.rotation * lr; }
			set { lr = (object)par == null ? value : Quaternion.Inverse(par.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 lossyScale { get { return (object)par == null ? ls : Vector3.Scale(par.lossyScale, ls); } }

		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform parent { get { return par; } set { SetParent(value); } }

		public Transform root { get { Transform t = this; while ( (object)t.par != null ) t = t.par; return t; } }

		public int childCount { get { return kids.Count; } }

		public Transform GetChild ( int index ) { return kids[index]; }

		public IEnumerator GetEnumerator () { return kids.ToArray().GetEnumerator(); }

		public void SetParent ( Transform parent ) { SetParent(parent, true); }

		public void SetParent ( Transform parent, bool worldPositionStays )
		{
			if ( !parent ) parent = null;
			if ( (object)parent == par ) return;
			bool was = go.activeInHierarchy;
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			if ( (object)par != null )
			{
				go.scene = root.go.scene;
				par.kids.Remove(this);
			}
			par = parent;
			if ( (object)par != null ) par.kids.Add(this);
			if ( worldPositionStays )
			{
				position = p;
				rotation = r;
				ls = (object)par == null ? s : Div(s, par.lossyScale);
			}
			if ( was != go.activeInHierarchy ) go.Propagate(!was);
		}

		// Local space of this transform -> world, like its matrix.
		internal Vector3 TransformPoint ( Vector3 p )
		{
			Vector3 v = lp + lr * Vector3.Scale(ls, p);
			return (object)par == null ? v : par.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint ( Vector3 p )
		{
			if ( (object)par != null ) p = par.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(lr) * (p - lp), ls);
		}

		static Vector3 Div ( Vector3 a, Vector3 b )
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		public void Rotate ( Vector3 eulers ) { lr = lr * Quaternion.Euler(eulers); }

		// The axis is in local space (Unity's default Space.Self).
		public void Rotate ( Vector3 axis, float angle ) { lr = lr * Quaternion.AngleAxis(angle, axis); }

		public void RotateAround ( Vector3 point, Vector3 axis, float angle )
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void Translate ( Vector3 translation ) { position += rotation * translation; }

		public void LookAt ( Transform target ) { LookAt(target.position); }

		public void LookAt ( Vector3 worldPosition )
		{
			Vector3 d = worldPosition - position;
			if ( d.sqrMagnitude > 1e-10f ) rotation = Quaternion.LookRotation(d, Vector3.up);
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

		// No layout runs: the rect is sizeDelta around the pivot.
		public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
	}
}
