// Stand-in for the Unity engine's object model (UnityEngine): Object, GameObject, components,
// Transform, MonoBehaviour life cycle, Invoke and coroutines. The loop itself is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) { return IsNull(a) && IsNull(b); }
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Gives just the name, unlike Unity, which adds the type in brackets after it.
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object o) { if (!IsNull(o)) { Engine.destroyQueue.Add(o); } }
		public static void Destroy(Object o, float t) { Engine.After(t, () => Destroy(o)); }
		public static void DestroyImmediate(Object o) { Engine.DestroyNow(o); }

		public static T Instantiate<T>(T original) where T : Object
		{
			return Instantiate(original, Vector3.zero, Quaternion.identity, false);
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Instantiate(original, position, rotation, true);
		}
		static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, bool place) where T : Object
		{
			GameObject go = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject copy = Cloner.Clone(go);
			if (place) {
				copy.transform.position = position;
				copy.transform.localRotation = rotation;
			} else {
				copy.transform.position = go.transform.position;
			}
			copy.name = go.name + "(Clone)";
			Engine.roots.Add(copy);
			Engine.Refresh(copy);
			if (original is GameObject) { return (T)(Object)copy; }
			return (T)(Object)copy.components[go.components.IndexOf((Component)(Object)original)];
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeFlag = true;
		internal bool isAsset;
		public Transform transform;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.roots.Add(this);
		}

		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && !isAsset && activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public GameObject gameObject { get { return this; } }

		public void SetActive(bool value)
		{
			if (activeFlag == value) { return; }
			activeFlag = value;
			// A body whose object becomes active again starts awake.
			Rigidbody2D body = value ? GetComponent<Rigidbody2D>() : null;
			if (body != null) { body.WakeUp(); }
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			if (typeof(T) == typeof(RectTransform)) {
				RectTransform rt = new RectTransform();
				transform.MoveTo(rt);
				components[0] = rt;
				transform = rt;
				return (T)(Component)rt;
			}
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.Attach(c);
			Engine.Refresh(this);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) {
				if (c is T && !c.destroyed) { return c as T; }
			}
			return null;
		}
		public T[] GetComponents<T>() where T : class
		{
			return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
		}
		/// <summary>
		/// Components on inactive children are included here, unlike Unity, whose call without an
		/// includeInactive argument skips inactive objects.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>(GetComponents<T>());
			foreach (Transform child in transform) { found.AddRange(child.gameObject.GetComponentsInChildren<T>()); }
			return found.ToArray();
		}

		public void SendMessage(string method) { SendMessage(method, null); }
		public void SendMessage(string method, object value)
		{
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) { Engine.Call(b, method, value, true); }
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string method, object value) { gameObject.SendMessage(method, value); }
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set { enabledFlag = value; if (gameObject != null) { Engine.Refresh(gameObject); } }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string method, float delay)
		{
			Engine.invokes.Add(new Engine.Pending { owner = this, method = method, due = Time.time + delay });
		}
		public void CancelInvoke(string method)
		{
			Engine.invokes.RemoveAll(p => p.owner == (object)this && p.method == method);
		}
		public void CancelInvoke() { Engine.invokes.RemoveAll(p => p.owner == (object)this); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			if (routine.MoveNext()) { Engine.coroutines.Add(c); }
			return c;
		}
	}

	public class Coroutine { internal MonoBehaviour owner; internal IEnumerator routine; }
	public class WaitForEndOfFrame { }

	public class Transform : Component, IEnumerable
	{
		Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal void MoveTo(Transform t)
		{
			t.gameObject = gameObject;
			t.localPosition = localPosition;
			t.localRotation = localRotation;
			t.localScale = localScale;
			t.parentT = parentT;
			if (parentT != null) { parentT.children[parentT.children.IndexOf(this)] = t; }
			t.children = children;
			foreach (Transform c in children) { c.parentT = t; }
		}

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value, true); }
		}
		/// <summary>
		/// Only the world position is kept when keepWorld is true, unlike Unity, which also keeps
		/// the world rotation and scale; here both change with the new parent.
		/// </summary>
		public void SetParent(Transform p, bool keepWorld)
		{
			Vector3 world = position;
			if (parentT != null) { parentT.children.Remove(this); } else { Engine.roots.Remove(gameObject); }
			parentT = p;
			if (p != null) { p.children.Add(this); } else if (!gameObject.isAsset) { Engine.roots.Add(gameObject); }
			if (keepWorld) { position = world; }
			Engine.Refresh(gameObject);
		}

		internal Vector3 Scaled(Vector3 v) { return Vector3.Scale(lossyScale, v); }
		public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : parentT.rotation.Inverse() * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + parentT.rotation * parentT.Scaled(localPosition); }
			set
			{
				if (parentT == null) { localPosition = value; return; }
				Vector3 d = parentT.rotation.Inverse() * (value - parentT.position);
				Vector3 s = parentT.lossyScale;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? d.z : d.z / s.z);
			}
		}
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		/// <summary>
		/// Always the world forward axis whatever the rotation, unlike Unity, which turns that axis
		/// by the transform's rotation.
		/// </summary>
		public Vector3 forward { get { return Vector3.forward; } }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class RectTransform : Transform { }

	/// <summary>Deep copy of a GameObject hierarchy, as Instantiate does.</summary>
	static class Cloner
	{
		public static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Shell(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map.ToList()) {
				if (pair.Key is Component) { CopyFields((Component)pair.Key, (Component)pair.Value, map); }
			}
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Value is Component && !(pair.Value is Transform)) { Engine.Attach((Component)pair.Value); }
			}
			return copy;
		}

		static GameObject Shell(GameObject o, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(o.name);
			Engine.roots.Remove(g);
			g.tag = o.tag;
			g.layer = o.layer;
			g.activeFlag = o.activeFlag;
			map[o] = g;
			if (o.transform is RectTransform) { g.AddComponent<RectTransform>(); }
			map[o.transform] = g.transform;
			g.transform.localPosition = o.transform.localPosition;
			g.transform.localRotation = o.transform.localRotation;
			g.transform.localScale = o.transform.localScale;
			if (parent != null) {
				typeof(Transform).GetField("parentT", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(g.transform, parent);
				parent.children.Add(g.transform);
			}
			foreach (Component c in o.components) {
				if (c is Transform || c.destroyed) { continue; }
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in o.transform.children) { Shell(child.gameObject, g.transform, map); }
			return g;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Transform) { return; }
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType) {
				bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) { continue; }
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
			if (from is Behaviour) { typeof(Behaviour).GetField("enabledFlag", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(to, ((Behaviour)from).enabled); }
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object) { Object m; return map.TryGetValue((Object)v, out m) ? m : v; }
			if (v is Array) {
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) { a.SetValue(Remap(a.GetValue(i), map), i); }
				return a;
			}
			if (v is IList && v.GetType().IsGenericType) {
				IList l = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) { l.Add(Remap(e, map)); }
				return l;
			}
			// Dictionaries are copied shallowly with their keys and values unchanged, unlike
			// Unity, which does not serialize dictionary fields and so does not copy them on
			// Instantiate.
			if (v is IDictionary && v.GetType().IsGenericType) {
				IDictionary d = (IDictionary)Activator.CreateInstance(v.GetType());
				foreach (DictionaryEntry e in (IDictionary)v) { d[e.Key] = e.Value; }
				return d;
			}
			// Any other reference, such as an instance of a plain class, ends up shared by the
			// original and the clone, unlike Unity, which copies serializable class fields by
			// value.
			return v;
		}
	}
}
