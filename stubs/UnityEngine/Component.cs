// Stand-in for the Unity engine (UnityEngine): Component, Behaviour, MonoBehaviour and message calls by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started;
		bool dying;

		public GameObject gameObject { get { return go; } }

		public Transform transform { get { return go.trans; } }

		public string tag { get { return go.tag; } set { go.tag = value; } }

		/// <summary>
		/// Any string simply compares here, while Unity reports an error for a tag not defined in
		/// the project.
		/// </summary>
		public bool CompareTag ( string tag ) { return go.tag == tag; }

		public T GetComponent<T> () { return go.GetComponent<T>(); }

		public Component GetComponent ( Type type ) { return go.GetComponent(type); }

		public T[] GetComponents<T> () { return go.GetComponents<T>(); }

		public T GetComponentInChildren<T> ( bool includeInactive = false ) { return go.GetComponentInChildren<T>(includeInactive); }

		public T[] GetComponentsInChildren<T> ( bool includeInactive = false ) { return go.GetComponentsInChildren<T>(includeInactive); }

		public T GetComponentInParent<T> () { return go.GetComponentInParent<T>(); }

		public void SendMessage ( string methodName, object value = null ) { go.SendMessage(methodName, value); }

		// The object became active in the hierarchy (or the component was added to an active one).
		internal virtual void Wake ()
		{
			if ( destroyed || awoken ) return;
			awoken = true;
			Messages.Send(this, "Awake");
		}

		internal virtual void Sleep () { }

		// Destroy of this component alone.
		internal void Kill ()
		{
			if ( destroyed || dying ) return;
			dying = true;
			Sleep();
			if ( awoken ) Messages.Send(this, "OnDestroy");
			go.components.Remove(this);
			Dead();
		}

		internal virtual void Dead () { destroyed = true; }
	}

	public class Behaviour : Component
	{
		internal bool on = true, enabledCalled;

		public bool enabled
		{
			get { return on; }
			set
			{
				if ( on == value ) return;
				on = value;
				if ( destroyed || !awoken ) return;
				if ( value && !enabledCalled && go.activeInHierarchy ) { enabledCalled = true; Messages.Send(this, "OnEnable"); }
				else if ( !value && enabledCalled ) { enabledCalled = false; Messages.Send(this, "OnDisable"); }
			}
		}

		public bool isActiveAndEnabled { get { return enabledCalled && !destroyed; } }

		internal override void Wake ()
		{
			base.Wake();
			if ( on && !enabledCalled && !destroyed && go.activeInHierarchy ) { enabledCalled = true; Messages.Send(this, "OnEnable"); }
		}

		internal override void Sleep ()
		{
			if ( enabledCalled ) { enabledCalled = false; Messages.Send(this, "OnDisable"); }
		}

		internal override void Dead ()
		{
			base.Dead();
			HostLoop.behaviours.Remove(this);
			HostLoop.starting.Remove(this);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		public Coroutine StartCoroutine ( IEnumerator routine )
		{
			Coroutine c = new Coroutine(this, routine);
			if ( destroyed || !go.activeInHierarchy )
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				c.done = true;
				return c;
			}
			routines.Add(c);
			HostLoop.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine ( Coroutine routine ) { if ( routine != null ) routine.Stop(); }

		public void StopAllCoroutines () { foreach ( Coroutine c in routines.ToArray() ) c.Stop(); }

		internal override void Sleep ()
		{
			base.Sleep();
			StopAllCoroutines();
		}

		internal override void Dead ()
		{
			base.Dead();
			StopAllCoroutines();
		}
	}

	// Unity's messages (Awake, Update, OnTriggerEnter2D, ...): found by name, private too, most-derived only.
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo Find ( Type type, string name )
		{
			if ( cache.TryGetValue((type, name), out MethodInfo m) ) return m;
			for ( Type t = type; t != null && t != typeof(object) && m == null; t = t.BaseType )
				foreach ( MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) )
					if ( mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length <= 1 && (m == null || mi.GetParameters().Length == 1) )
						m = mi;
			return cache[(type, name)] = m;
		}

		internal static object Send ( object target, string name, object arg = null )
		{
			MethodInfo m = Find(target.GetType(), name);
			if ( m == null ) return null;
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch ( TargetInvocationException e )
			{
				Debug.LogException(e.InnerException);
			}
			catch ( ArgumentException e )
			{
				Debug.LogException(e);
			}
			return null;
		}
	}
}
