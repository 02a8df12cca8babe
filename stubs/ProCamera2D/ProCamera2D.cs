// Stand-in for the ProCamera2D camera library: camera targets, centring on them each frame, numeric boundaries.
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

		// Each frame, after the game's updates: on the targets, with the view kept within the boundaries.
		void LateUpdate()
		{
			CenterOnTargets();
			ProCamera2DNumericBoundaries boundaries = GetComponent<ProCamera2DNumericBoundaries>();
			if ( boundaries != null )
				boundaries.Keep( GetComponent<Camera>() );
		}
	}

	public class ProCamera2DNumericBoundaries : MonoBehaviour
	{
		public float LeftBoundary;
		public float RightBoundary;
		public float TopBoundary;
		public float BottomBoundary;

		// Moves the camera so its view lies within the boundaries; where they are closer than the view, it centres between them.
		internal void Keep( Camera camera )
		{
			float halfHeight = camera.orthographicSize;
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 p = transform.position;
			p.x = Within( p.x, LeftBoundary + halfWidth, RightBoundary - halfWidth );
			p.y = Within( p.y, BottomBoundary + halfHeight, TopBoundary - halfHeight );
			transform.position = p;
		}

		static float Within( float value, float min, float max )
		{
			return min > max ? ( min + max ) / 2f : Mathf.Clamp( value, min, max );
		}
	}
}
