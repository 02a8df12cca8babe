using UnityEngine;

namespace Syrolin
{
	/// <summary>
	/// The one T in the scene; when there is none, a new GameObject with T added. Kept across
	/// scene loads unless a subclass says otherwise.
	/// </summary>
	public class GameObjectSingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		protected virtual bool dontDestroyOnLoad { get { return true; } }

		public static T Instance
		{
			get
			{
				if ( instance == null )
				{
					instance = FindObjectOfType<T>();

					if ( instance == null )
					{
						instance = new GameObject(typeof(T).Name).AddComponent<T>();
					}
				}

				return instance;
			}
		}

		private void Awake ()
		{
			if ( dontDestroyOnLoad )
			{
				DontDestroyOnLoad(gameObject);
			}
		}

		protected virtual void OnDestroy ()
		{
			if ( instance == this )
			{
				instance = null;
			}
		}
	}
}
