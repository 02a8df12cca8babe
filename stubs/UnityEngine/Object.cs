// Stand-in for the Unity engine (UnityEngine): Object (null rule, Destroy, Find, Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public string name
		{
			get { Component c = this as Component; return (object)c != null && (object)c.go != null ? c.go.name : objectName; }
			set { Component c = this as Component; if ( (object)c != null && (object)c.go != null ) c.go.name = value; else objectName = value; }
		}

		// Unity's null rule: a destroyed object equals null and is false.
		public static implicit operator bool ( Object o ) { return (object)o != null && !o.destroyed; }

		public static bool operator == ( Object a, Object b )
		{
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator != ( Object a, Object b ) { return !(a == b); }

		public override bool Equals ( object o ) { return o is Object x ? this == x : o == null && !this; }

		public override int GetHashCode () { return base.GetHashCode(); }

		public override string ToString () { return name + " (" + GetType().Name + ")"; }

		/// <summary>
		/// Unity's Destroy always waits until after the current Update loop, so the immediate
		/// destroy outside a frame belongs to this stub alone.
		/// </summary>
		public static void Destroy ( Object obj )
		{
			if ( !obj ) return;
			// Inside a frame the object goes at its end; outside one (host/test code) at once.
			if ( HostLoop.inFrame )
			{
				if ( !HostLoop.pendingDestroy.Contains(obj) ) HostLoop.pendingDestroy.Add(obj);
			}
			else DestroyImmediate(obj);
		}

		public static void DestroyImmediate ( Object obj )
		{
			if ( !obj ) return;
			if ( obj is GameObject g ) g.Kill();
			else if ( obj is Transform ) Debug.LogError("Can't destroy Transform component");
			else if ( obj is Component c ) c.Kill();
			else obj.destroyed = true;
		}

		public static void DontDestroyOnLoad ( Object obj )
		{
			GameObject g = obj as GameObject ?? (obj as Component)?.gameObject;
			// A child object is left as it is with no message, unlike Unity, which logs a warning
			// that only root objects can be kept.
			if ( g && (object)g.trans.par == null ) g.scene = SceneManagement.SceneManager.DontDestroyScene;
		}

		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType ( Type type )
		{
			foreach ( GameObject g in HostLoop.objects )
			{
				if ( g.destroyed || !g.activeInHierarchy ) continue;
				if ( type.IsInstanceOfType(g) ) return g;
				foreach ( Component c in g.components ) if ( type.IsInstanceOfType(c) && !c.destroyed ) return c;
			}
			return null;
		}

		/// <summary>
		/// Only components are gathered, so FindObjectsOfType&lt;GameObject&gt;() gives an empty
		/// array here, unlike Unity, which returns the active GameObjects.
		/// </summary>
		public static T[] FindObjectsOfType<T> () where T : Object
		{
			List<T> found = new List<T>();
			foreach ( GameObject g in HostLoop.objects )
			{
				if ( g.destroyed || !g.activeInHierarchy ) continue;
				foreach ( Component c in g.components ) if ( c is T t && !c.destroyed ) found.Add(t);
			}
			return found.ToArray();
		}

		public static T Instantiate<T> ( T original ) where T : Object { return Clone(original, false, default(Vector3), default(Quaternion), null); }

		public static T Instantiate<T> ( T original, Vector3 position, Quaternion rotation ) where T : Object
		{
			return Clone(original, true, position, rotation, null);
		}

		public static T Instantiate<T> ( T original, Vector3 position, Quaternion rotation, Transform parent ) where T : Object
		{
			return Clone(original, true, position, rotation, parent);
		}

		static T Clone<T> ( T original, bool placed, Vector3 position, Quaternion rotation, Transform parent ) where T : Object
		{
			if ( !original ) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if ( (object)src == null )
			{
				Type type = original.GetType();
				Object copy = (Object)(Engine(type) ? ((Object)original).MemberwiseClone() : New(type));
				CopyFields(original, copy, map);
				copy.name = original.name + "(Clone)";
				return (T)copy;
			}
			// Build the copy under an inactive root, copy the fields, then activate (Awake/OnEnable).
			List<Component> pairs = new List<Component>();
			GameObject root = CopyTree(src, null, map, pairs);
			root.name = src.name + "(Clone)";
			for ( int i = 0; i < pairs.Count; i += 2 ) CopyFields(pairs[i], pairs[i + 1], map);
			Transform t = root.trans;
			if ( parent ) { t.par = parent; parent.kids.Add(t); root.scene = parent.root.gameObject.scene; }
			if ( placed ) { t.position = position; t.rotation = rotation; }
			else { t.lp = src.trans.position; t.lr = src.trans.rotation; }
			// A prefab (inactive root object) gives an active clone.
			root.SetActive(src.activeSelf || (object)src.trans.par == null);
			// The clone was activated above even when the copied root was inactive, unlike Unity,
			// where a clone keeps the original's activeSelf.
			return (T)map[original];
		}

		static GameObject CopyTree ( GameObject s, Transform parent, Dictionary<object, object> map, List<Component> pairs )
		{
			GameObject g = new GameObject(s.name, parent != null && s.activeSelf);
			g.layer = s.layer;
			g.tag = s.tag;
			map[s] = g;
			if ( s.trans is RectTransform ) g.UseRectTransform();
			Transform t = g.trans;
			t.lp = s.trans.lp; t.lr = s.trans.lr; t.ls = s.trans.ls;
			map[s.trans] = t;
			pairs.Add(s.trans); pairs.Add(t);
			if ( parent != null ) { t.par = parent; parent.kids.Add(t); }
			foreach ( Component c in s.components.ToArray() )
			{
				if ( c is Transform || c.destroyed ) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				if ( c is Behaviour b ) ((Behaviour)n).on = b.on;
				g.Attach(n);
				map[c] = n;
				pairs.Add(c); pairs.Add(n);
			}
			foreach ( Transform k in s.trans.kids.ToArray() ) CopyTree(k.gameObject, t, map, pairs);
			return g;
		}

		internal static object New ( Type t )
		{
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
		}

		// Unity's serialization: user scripts copy public or [SerializeField] fields; engine types all of theirs.
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		static bool Engine ( Type t ) { return t.Namespace != null && t.Namespace.StartsWith("UnityEngine"); }

		static FieldInfo[] Fields ( Type type )
		{
			if ( fieldCache.TryGetValue(type, out FieldInfo[] cached) ) return cached;
			List<FieldInfo> list = new List<FieldInfo>();
			for ( Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour)
				&& t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType )
			{
				foreach ( FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) )
				{
					if ( Engine(t) || ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly
						&& Serializable(f.FieldType)) )
						list.Add(f);
				}
			}
			return fieldCache[type] = list.ToArray();
		}

		static bool Serializable ( Type t )
		{
			if ( t.IsArray ) return Serializable(t.GetElementType());
			if ( t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ) return Serializable(t.GetGenericArguments()[0]);
			// Any struct counts as serializable here, unlike Unity, which copies fields of custom
			// structs only when they are marked [Serializable].
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType || Engine(t)
				|| (t.IsClass && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false));
		}

		static void CopyFields ( object from, object to, Dictionary<object, object> map )
		{
			foreach ( FieldInfo f in Fields(from.GetType()) ) f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
		}

		static object CopyValue ( object v, Dictionary<object, object> map, int depth )
		{
			// A null value stays null in the copy, while Unity's serialization fills null strings,
			// arrays, lists and [Serializable] class fields of user scripts with empty or new
			// values.
			if ( v == null || v is string ) return v;
			if ( v is Object o ) return map.TryGetValue(o, out object m) ? m : o;
			Type t = v.GetType();
			if ( t.IsPrimitive || t.IsEnum || depth > 10 ) return v;
			if ( v is Delegate d )
			{
				Delegate r = null;
				foreach ( Delegate x in d.GetInvocationList() )
					r = Delegate.Combine(r, x.Target is Object xt && map.TryGetValue(xt, out object nt) ? Delegate.CreateDelegate(t, nt, x.Method) : x);
				return r;
			}
			if ( t.IsValueType ) return v;
			if ( v is Array a )
			{
				Array n = (Array)a.Clone();
				for ( int i = 0; i < n.Length; i++ ) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			bool list = v is IList, dict = v is IDictionary;
			if ( !list && !dict && !Serializable(t) ) return v;
			object c = New(t);
			if ( dict ) foreach ( DictionaryEntry e in (IDictionary)v ) ((IDictionary)c)[e.Key] = CopyValue(e.Value, map, depth + 1);
			else if ( list ) foreach ( object x in (IList)v ) ((IList)c).Add(CopyValue(x, map, depth + 1));
			else foreach ( FieldInfo f in Fields(t) ) f.SetValue(c, CopyValue(f.GetValue(v), map, depth + 1));
			return c;
		}
	}
}
