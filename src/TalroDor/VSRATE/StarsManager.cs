using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.VSRATE
{
	public class StarsManager : MonoBehaviour
	{

        public delegate void OnNewratingEventHandler(int index);
        /// <summary>
        /// Static, so it fires for every StarsManager instance and passes the zero-based star
        /// index.
        /// </summary>
        public static event OnNewratingEventHandler onNewratingEvent;

        public GameObject[] stars;
		void Awake ()
		{
			for (int i = 0; i < stars.Length; i++)
				SetColorAlpha (stars [i], 0);
		}

		/// <summary>
		/// num is zero-based and must be below stars.Length. For example, num 2 lights stars 0 to 2
		/// and hides the rest.
		/// </summary>
		public void OnClicked (int num)
		{
			for (int i = 0; i <= num; i++) {
				SetColorAlpha(stars[i], 1);
			}
			for (int i = num+1; i < stars.Length; i++) {
				SetColorAlpha(stars[i], 0);
			}
            if (onNewratingEvent != null)
            {
                onNewratingEvent.Invoke(num);
            }
		}

		/// <summary>
		/// Each star needs an Image component.
		/// </summary>
		private void SetColorAlpha(GameObject obj ,float alpha){
			Color tempColor ;
            tempColor = obj.GetComponent<Image> ().color;
			tempColor.a = alpha;
            obj.GetComponent<Image> ().color = tempColor;
		}
	}
}
