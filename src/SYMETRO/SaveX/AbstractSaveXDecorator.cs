namespace SYMETRO.SaveX {
	/// <summary>
	/// Abstract save x decorator.
	/// </summary>
	public abstract class AbstractSaveXDecorator : IPlayerPrefs {

		/// <summary>
		/// Initializes a new instance of the <see cref="SYMETRO.SaveX.AbstractSaveXDecorator"/> class.
		/// </summary>
		/// <param name="input">Input.</param>
		public AbstractSaveXDecorator (IPlayerPrefs input){
			// The wrapped store is fixed here; every forwarded call goes to this instance.
			this.input = input;
		}

		/// <summary>
		/// Wraps another IPlayerPrefs behind the same interface so decorators can be stacked. All
		/// members are abstract, so each subclass chooses which calls change keys or values and
		/// which pass straight through. The private setter lets subclasses read the wrapped store
		/// but not replace it.
		/// </summary>
		protected IPlayerPrefs input
		{
			get;
			private set;
		}

		/// <summary>
		/// Determine if a particular setting exist or not.
		/// </summary>
		public abstract bool HasKey (string key);

		/// <summary>
		/// Delete a particular setting.
		/// </summary>
		public abstract void DeleteKey (string key);

		/// <summary>
		/// Deletes all settings.
		/// </summary>
		public abstract void DeleteAll ();

		/// <summary>
		/// Save file content to disk.
		/// </summary>
		public abstract void Save ();

		/// <summary>
		/// Set a setting as int.
		/// </summary>
		public abstract void SetInt (string key, int val);

		/// <summary>
		/// Set a setting as long.
		/// </summary>
		public abstract void SetLong (string key, long val);

		/// <summary>
		/// Set a setting as string.
		/// </summary>
		public abstract void SetString (string key, string val);

		/// <summary>
		/// Set a setting as float.
		/// </summary>
		public abstract void SetFloat (string key, float val);

		/// <summary>
		/// Get a setting as int.
		/// </summary>
		public abstract int GetInt (string key, int defaultValue = 0);

		/// <summary>
		/// Get a setting as long.
		/// </summary>
		public abstract long GetLong (string key, long defaultValue = 0L);

		/// <summary>
		/// Get setting as string.
		/// </summary>
		public abstract string GetString (string key, string defaultValue = "");

		/// <summary>
		/// Get setting as float.
		/// </summary>
		public abstract float GetFloat (string key, float defaultValue = 0.0f);

	}
}
