// Stand-in for the Unity engine (not Unity's code): objects, components and the transform hierarchy,
// with only the members that src/, stubs/ and example/ call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = "";
		public HideFlags hideFlags;

		public virtual string name { get { return _name; } set { _name = value; } }

		// Like Unity, a destroyed object compares equal to null and tests false.
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b)
		{
			bool x = a, y = b;
			return x && y ? ReferenceEquals (a, b) : x == y;
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object ? this == (Object)o : o == null && !this; }
		public override int GetHashCode () { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this); }
		public override string ToString () { return name; }

		public static T Instantiate<T> (T original) where T : Object { return Engine.Clone (original, null, Quaternion.identity); }
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object { return Engine.Clone (original, position, rotation); }
		public static void Destroy (Object obj, float t = 0f) { Engine.Destroy (obj, t); }
		public static void DestroyImmediate (Object obj) { Engine.DestroyNow (obj); }
		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			// Marks any object, root or child, with no warning; Unity warns that this works only
			// on root objects, and here too LoadScene spares only kept roots.
			if (go) go.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool asset, keep, _active = true;
		/// <summary>
		/// Any string is taken; Unity throws for a tag not defined in the Tag Manager.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			transform = Array.IndexOf (components, typeof (RectTransform)) >= 0 ? new RectTransform () : new Transform ();
			transform._go = this;
			this.components.Add (transform);
			Engine.Register (this);
			foreach (Type t in components)
				if (!typeof (Transform).IsAssignableFrom (t)) AddComponent (t);
		}

		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && !destroyed && (transform._parent == null || transform._parent._go.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			if (_active == value) return;
			_active = value;
			Engine.Refresh (this, true);
		}

		public Component AddComponent (Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (!typeof (Transform).IsAssignableFrom (req.m_Type0) && GetComponent (req.m_Type0) == null) AddComponent (req.m_Type0);
			Component c = (Component)Activator.CreateInstance (type, true);
			c._go = this;
			components.Add (c);
			Engine.Added (c);
			return c;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType (c)) return c;
			return null;
		}
		public T GetComponent<T> () { return (T)(object)GetComponent (typeof (T)); }
		public T[] GetComponents<T> ()
		{
			List<T> found = new List<T> ();
			foreach (Component c in components)
				if (!c.destroyed && c is T) found.Add ((T)(object)c);
			return found.ToArray ();
		}
		/// <summary>
		/// Inactive objects are searched too; Unity by default returns components only from active
		/// ones.
		/// </summary>
		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t._parent)
			{
				object c = t._go.GetComponent (typeof (T));
				if (c != null) return (T)c;
			}
			return default (T);
		}
		public T[] GetComponentsInChildren<T> (bool includeInactive = false)
		{
			List<T> found = new List<T> ();
			Collect (found, includeInactive);
			return found.ToArray ();
		}
		void Collect<T> (List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components)
				if (!c.destroyed && c is T) found.Add ((T)(object)c);
			foreach (Transform child in transform.children) child._go.Collect (found, includeInactive);
		}

		public void SendMessage (string methodName) { Engine.SendMessage (this, methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, object value) { Engine.SendMessage (this, methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, SendMessageOptions options) { Engine.SendMessage (this, methodName, null, options); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { Engine.SendMessage (this, methodName, value, options); }
	}

	public class Component : Object
	{
		internal GameObject _go;
		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return _go.transform; } }
		public string tag { get { return _go.tag; } set { _go.tag = value; } }
		public override string name { get { return _go.name; } set { _go.name = value; } }

		public Component GetComponent (Type type) { return _go.GetComponent (type); }
		public T GetComponent<T> () { return _go.GetComponent<T> (); }
		public T GetComponentInParent<T> () { return _go.GetComponentInParent<T> (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) { return _go.GetComponentsInChildren<T> (includeInactive); }
		public void SendMessage (string methodName, SendMessageOptions options) { _go.SendMessage (methodName, null, options); }
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { _go.SendMessage (methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				Engine.Refresh (_go, false);
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && _go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabled;

		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine (this, routine); }
		public Coroutine StartCoroutine (string methodName, object value = null)
		{
			return Engine.StartCoroutine (this, (IEnumerator)Engine.Call (this, methodName, value));
		}
		public void Invoke (string methodName, float time) { Engine.AddInvoke (this, methodName, time); }
		public void CancelInvoke () { Engine.CancelInvoke (this, null); }
		public void CancelInvoke (string methodName) { Engine.CancelInvoke (this, methodName); }
		public static void print (object message) { Debug.Log (message); }
	}

	public class Transform : Component
	{
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return _parent; } set { SetParent (value, true); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint (localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint (value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse (_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler (value); } }
		/// <summary>
		/// Scales multiply axis by axis; Unity's lossyScale also takes rotated parents into
		/// account.
		/// </summary>
		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale (_parent.lossyScale, localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public void SetParent (Transform p) { SetParent (p, true); }
		public void SetParent (Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (_parent != null) _parent.children.Remove (this);
			_parent = p;
			if (p != null) p.children.Add (this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
			Engine.Refresh (_go, true);
		}

		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale (lossyScale, p); }
		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 v = Quaternion.Inverse (rotation) * (p - position), s = lossyScale;
			return new Vector3 (s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}
		public void Rotate (Vector3 eulers) { localRotation = localRotation * Quaternion.Euler (eulers); }
		public void LookAt (Transform target) { LookAt (target.position); }
		public void LookAt (Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation (d);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2 (100, 100);
		public Vector2 anchoredPosition
		{
			// Read and written as localPosition's x and y; Unity measures it from the anchors, so
			// the two agree only when the anchor reference point is the parent's pivot.
			get { return localPosition; }
			set { localPosition = new Vector3 (value.x, value.y, localPosition.z); }
		}
		public void GetLocalCorners (Vector3[] fourCornersArray)
		{
			// Corners assume a centred pivot and span ±sizeDelta / 2 (100 × 100 gives -50 to 50);
			// Unity offsets them by the pivot. The order, bottom-left, top-left, top-right,
			// bottom-right, is Unity's.
			float w = sizeDelta.x / 2, h = sizeDelta.y / 2;
			fourCornersArray[0] = new Vector3 (-w, -h, 0);
			fourCornersArray[1] = new Vector3 (-w, h, 0);
			fourCornersArray[2] = new Vector3 (w, h, 0);
			fourCornersArray[3] = new Vector3 (w, -h, 0);
		}
	}
}
