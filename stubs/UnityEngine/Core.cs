// Stand-in for the Unity engine (UnityEngine.dll): objects, game objects, components, transforms, coroutine types. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
namespace UnityEngine
{
	public class Object
	{
		string n = "";
		internal bool dead;
		public virtual string name { get => n; set => n = value; }
		public static Object Instantiate(Object o) => o switch
		{
			GameObject g => Engine.Clone(g),
			Component c => Engine.Clone(c.gameObject).comps[c.gameObject.comps.IndexOf(c)],
			_ => (Object)o.MemberwiseClone()
		};
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
		public static void Destroy(Object o) { if (o is GameObject g) Engine.Kill(g); else if (o is Component c) Engine.Kill(c); else if (o is not null) o.dead = true; }
		public static void DontDestroyOnLoad(Object o) { }
		public static bool operator ==(Object a, Object b) { bool x = a is null || a.dead, y = b is null || b.dead; return x || y ? x && y : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o is not null && !o.dead;
		public override bool Equals(object o) => o is Object x ? this == x : o is null && dead;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;
	}
	public class GameObject : Object
	{
		internal List<Component> comps = new();
		internal bool self = true, scene;
		public Transform transform { get; }
		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string n, bool s) { name = n; scene = s; transform = new Transform { go = this }; comps.Add(transform); if (s) Engine.roots.Add(this); }
		internal bool InScene => transform.p is null ? scene : transform.p.go.InScene;
		public bool activeSelf => self;
		public bool activeInHierarchy => !dead && self && (transform.p is null ? scene : transform.p.go.activeInHierarchy);
		public void SetActive(bool v)
		{
			if (v == self) return;
			bool was = activeInHierarchy; self = v;
			Engine.Flip(this, was);
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t) => Add(t, true);
		internal Component Add(Type t, bool req)
		{
			if (t == typeof(Transform)) return transform;
			if (req) foreach (var r in t.GetCustomAttributes<RequireComponent>(true)) if (GetComponent(r.t) is null) Add(r.t, true);
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = this; comps.Add(c);
			if (activeInHierarchy) Engine.WakeC(c);
			return c;
		}
		public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type t) => comps.FirstOrDefault(t.IsInstanceOfType);
		public T[] GetComponentsInChildren<T>()
		{
			var l = new List<T>();
			void W(GameObject g) { if (!g.self) return; l.AddRange(g.comps.OfType<T>()); foreach (var k in g.transform.kids) W(k.go); }
			W(this); return l.ToArray();
		}
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var c in comps.ToArray())
			{
				var m = Engine.M(c.GetType(), methodName);
				m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			}
		}
		public static GameObject Find(string name)
		{
			bool abs = name.StartsWith("/"); var p = name.TrimStart('/').Split('/');
			foreach (var g in Engine.All(true))
			{
				var t = g.transform; int i = p.Length - 1;
				for (; i >= 0 && t is not null && t.name == p[i]; i--) t = t.p;
				if (i < 0 && (!abs || t is null)) return g;
			}
			return null;
		}
	}
	public class Component : Object
	{
		internal GameObject go;
		internal bool aw, en = true;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public override string name { get => go?.name; set => go.name = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
	}
	public class Behaviour : Component
	{
		public bool enabled
		{
			get => en;
			set { if (en == value) return; en = value; if (aw && go.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable"); }
		}
	}
	public class MonoBehaviour : Behaviour
	{
		internal bool st;
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
	}
	public class Transform : Component
	{
		internal Transform p;
		internal List<Transform> kids = new();
		internal Transform() { }
		public Transform parent => p;
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 position { get => (p is null ? Vector3.zero : p.position) + localPosition; set => localPosition = value - (p is null ? Vector3.zero : p.position); }
		public int childCount => kids.Count;
		public Transform GetChild(int i) => kids[i];
		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			var w = position; bool was = go.activeInHierarchy;
			Detach(); p = parent;
			if (parent is null) { if (go.scene) Engine.roots.Add(go); } else parent.kids.Add(this);
			if (worldPositionStays) position = w;
			Engine.Flip(go, was);
		}
		internal void Detach() { if (p is null) Engine.roots.Remove(go); else p.kids.Remove(this); }
	}
	public sealed class Coroutine
	{
		internal MonoBehaviour m; internal IEnumerator e; internal object w; internal float t; internal int f; internal bool done;
		internal Coroutine() { }
	}
	public sealed class WaitForSeconds { internal float s; public WaitForSeconds(float seconds) => s = seconds; }
	public sealed class WaitForEndOfFrame { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { internal Type t; public RequireComponent(Type requiredComponent) => t = requiredComponent; }
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
}
