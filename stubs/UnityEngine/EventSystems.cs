// Stand-in for the Unity engine (UnityEngine.EventSystems): the EventSystem and its selection.
namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		static EventSystem last;

		// The most recently enabled one still alive and enabled, else any active enabled one.
		public static EventSystem current
		{
			get
			{
				if (last == null || !last.isActiveAndEnabled)
				{
					last = null;
					foreach (EventSystem e in Object.FindObjectsOfType<EventSystem>())
					{
						if (e.isActiveAndEnabled)
							last = e;
					}
				}
				return last;
			}
			set { last = value; }
		}

		public GameObject currentSelectedGameObject { get; private set; }

		public void SetSelectedGameObject(GameObject selected)
		{
			currentSelectedGameObject = selected;
		}

		void OnEnable()
		{
			last = this;
		}
	}
}
