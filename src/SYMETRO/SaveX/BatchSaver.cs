using UnityEngine;
using Syrolin;

namespace SYMETRO.SaveX {
	/// <summary>
	/// This save decorator queues every save until the next update call
	/// and collects it until then. As result it will only write the file
	/// once per frame.
	/// </summary>
	public class BatchSaver : MonoBehaviour {

		private bool saveRequested;

		/// <summary>
		/// Save gets a request, saving would be done on the very next frame.
		/// </summary>
		public void RequestSave(){
			saveRequested = true;
		}

		/// <summary>
		/// Look at every frame if it is needed to save.
		/// </summary>
		void LateUpdate () {
			// LateUpdate runs after every Update, so all requests made in a frame collapse into
			// one write.
			if (saveRequested){
				// Cleared first, so a failing save is not retried every frame.
				saveRequested = false;
				save ();
			}
		}

		private void save() {
			SaveFactory.SaveFile.Save ();
		}

	}
}
