/*
 * Drives a row of star images as a rating control. Awake makes every star fully transparent. A
 * click on star N makes stars 0 to N opaque and the rest transparent, then passes N to any static
 * listeners. Only the alpha of each star's Image colour changes; its RGB stays as set in the
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.VSRATE
{
	public class StarsManager : MonoBehaviour
	{

        public delegate void OnNewratingEventHandler(int index);
        public static event OnNewratingEventHandler onNewratingEvent;

        public GameObject[] stars;
		void Awake ()
		{
			for (int i = 0; i < stars.Length; i++)
				SetColorAlpha (stars [i], 0);
		}

		/// <summary>
		/// starIndex is zero-based and must be below stars.Length. For example, starIndex 2 lights
		/// stars 0 to 2 and hides the rest.
		/// </summary>
		public void OnClicked (int starIndex)
		{
			for (int i = 0; i <= starIndex; i++) {
				SetColorAlpha(stars[i], 1);
			}
			for (int i = starIndex+1; i < stars.Length; i++) {
				SetColorAlpha(stars[i], 0);
			}
            // The event is null when nobody has subscribed, so invoking it without this check
            // would throw.
            if (onNewratingEvent != null)
            {
                onNewratingEvent.Invoke(starIndex);
            }
		}

		private void SetColorAlpha(GameObject obj ,float alpha){
			Color tempColor ;
            tempColor = obj.GetComponent<Image> ().color;
			// Color is a struct, so the changed copy must be written back to the Image on the next
			// line, or the change is lost.
			tempColor.a = alpha;
            obj.GetComponent<Image> ().color = tempColor;
		}
	}
}
