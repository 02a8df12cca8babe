// Stand-in for the ProCamera2D camera library: camera targets, centring on them, numeric boundaries.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	public class ProCamera2D : MonoBehaviour
	{
		public List<Transform> CameraTargets = new List<Transform>();

		public void AddCameraTarget( Transform targetTransform, float targetInfluenceH = 1f, float targetInfluenceV = 1f, float duration = 0f )
		{
			CameraTargets.Add( targetTransform );
		}

		// Moves the camera's x/y onto the average of its (living) targets; z is kept.
		public void CenterOnTargets()
		{
			CameraTargets.RemoveAll( t => t == null );
			if ( CameraTargets.Count == 0 )
				return;
			float x = 0f, y = 0f;
			foreach ( Transform t in CameraTargets )
			{
				x += t.position.x;
				y += t.position.y;
			}
			transform.position = new Vector3( x / CameraTargets.Count, y / CameraTargets.Count, transform.position.z );
		}
	}

	public class ProCamera2DNumericBoundaries : MonoBehaviour
	{
		public float LeftBoundary;
		public float RightBoundary;
		public float TopBoundary;
		public float BottomBoundary;
	}
}
