// Stand-in for the Unity engine (UnityEngine): GameObject (components, activation, scene membership).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform trans;
		internal string scene;
		bool active;
		bool dying;

		public int layer;
		/// <summary>
		/// Any string can be set on this plain field, while Unity rejects a tag not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";

		public GameObject () : this("New Game Object") { }

		public GameObject ( string name ) : this(name, true) { }

		internal GameObject ( string name, bool active )
		{
			this.name = name;
			this.active = active;
			scene = SceneManagement.SceneManager.CreationScene;
			trans = new Transform();
			Attach(trans);
			trans.awoken = true;
			HostLoop.objects.Add(this);
		}

		public Transform transform { get { return trans; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && ((object)trans.par == null || trans.par.go.activeInHierarchy); } }

		public void SetActive ( bool value )
		{
			if ( active == value || destroyed ) return;
			bool was = activeInHierarchy;
			active = value;
			if ( was != activeInHierarchy ) Propagate(!was);
		}

		// This subtree's activeInHierarchy changed: wake or put to sleep its components, parents first.
		internal void Propagate ( bool on, bool killing = false )
		{
			foreach ( Component c in components.ToArray() )
			{
				if ( destroyed || (!killing && activeInHierarchy != on) ) return;
				if ( on ) c.Wake(); else c.Sleep();
			}
			foreach ( Transform k in trans.kids.ToArray() )
				if ( k.go.active && !k.go.destroyed && (object)k.par == trans ) k.go.Propagate(on, killing);
		}

		internal void Attach ( Component c )
		{
			c.go = this;
			components.Add(c);
			if ( c is Behaviour b )
			{
				HostLoop.behaviours.Add(b);
				HostLoop.starting.Add(b);
			}
		}

		internal void UseRectTransform ()
		{
			if ( trans is RectTransform ) return;
			Transform old = trans;
			RectTransform r = new RectTransform();
			r.go = this;
			r.awoken = true;
			r.lp = old.lp; r.lr = old.lr; r.ls = old.ls;
			r.par = old.par;
			if ( (object)r.par != null ) r.par.kids[r.par.kids.IndexOf(old)] = r;
			foreach ( Transform k in old.kids ) { k.par = r; r.kids.Add(k); }
			old.kids.Clear();
			old.destroyed = true;
			components[0] = r;
			trans = r;
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent ( Type type )
		{
			if ( type == typeof(Transform) || type == typeof(RectTransform) )
			{
				if ( type == typeof(RectTransform) ) UseRectTransform();
				return trans;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if ( activeInHierarchy ) c.Wake();
			return c;
		}

		public T GetComponent<T> () { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent ( Type type )
		{
			foreach ( Component c in components ) if ( type.IsInstanceOfType(c) && !c.destroyed ) return c;
			return null;
		}

		public T[] GetComponents<T> ()
		{
			List<T> found = new List<T>();
			foreach ( Component c in components ) if ( c is T t && !c.destroyed ) found.Add(t);
			return found.ToArray();
		}

		public T GetComponentInChildren<T> ( bool includeInactive = false )
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T> ( bool includeInactive = false )
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T> ( List<T> found, bool includeInactive )
		{
			if ( !includeInactive && !activeInHierarchy ) return;
			foreach ( Component c in components ) if ( c is T t && !c.destroyed ) found.Add(t);
			foreach ( Transform k in trans.kids ) k.go.Collect(found, includeInactive);
		}

		public T GetComponentInParent<T> ()
		{
			// This walks up through inactive parents too, while Unity's parameterless
			// GetComponentInParent skips inactive objects.
			for ( Transform t = trans; (object)t != null; t = t.par )
			{
				T c = t.go.GetComponent<T>();
				if ( c != null ) return c;
			}
			return default(T);
		}

		public bool CompareTag ( string tag ) { return this.tag == tag; }

		// Calls the method of that name (private too, most-derived) on every component.
		public void SendMessage ( string methodName, object value = null )
		{
			if ( !activeInHierarchy ) return;
			// A name that no component declares is silently ignored here, while Unity by default
			// logs an error that the message has no receiver.
			foreach ( Component c in components.ToArray() )
				if ( !c.destroyed ) Messages.Send(c, methodName, value);
		}

		internal void Kill ()
		{
			if ( destroyed || dying ) return;
			dying = true;
			if ( activeInHierarchy ) Propagate(false, true);
			CallOnDestroy();
			if ( (object)trans.par != null ) trans.par.kids.Remove(trans);
			trans.par = null;
			MarkDead();
		}

		void CallOnDestroy ()
		{
			dying = true;
			foreach ( Component c in components.ToArray() ) if ( c.awoken && !c.destroyed ) Messages.Send(c, "OnDestroy");
			foreach ( Transform k in trans.kids.ToArray() ) k.go.CallOnDestroy();
		}

		void MarkDead ()
		{
			destroyed = true;
			HostLoop.objects.Remove(this);
			foreach ( Component c in components ) c.Dead();
			foreach ( Transform k in trans.kids ) k.go.MarkDead();
		}
	}
}
