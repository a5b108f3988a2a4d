// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, scripts' messages and the
// small value types. Unity is not rebuilt here; this lets the game's scripts run, with the members they call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		///a destroyed object is == null, as in Unity
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return base.Equals(other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		///copies a game object with its children and components into the running scene, at the position
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Unlike Unity, this ignores the rotation argument and needs a GameObject: a component
			// fails the cast, where Unity copies its object and returns the copied component.
			var map = new Dictionary<Object, Object>();
			GameObject copy = ((GameObject)original).CopyInto(null, map);
			copy.name = original.name + "(Clone)";
			foreach (Object o in map.Values) {
				if (o is Component c) c.Relink(map);
			}
			copy.transform.position = position;
			Player.Enable(copy);
			return copy;
		}

		///takes effect at the end of the frame
		public static void Destroy(Object obj) { Player.Destroy(obj); }
	}

	public sealed class GameObject : Object {
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool mActive = true;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform(this);
			Player.roots.Add(this);
		}

		public bool activeSelf { get { return mActive; } }
		public bool activeInHierarchy { get { return mActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Unity calls OnDisable on scripts that turn inactive; this stub only sends OnEnable, when
		/// the object was inactive in the hierarchy before.
		/// </summary>
		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			mActive = value;
			if (!was) Player.Enable(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour m && activeInHierarchy && !Player.building) m.Message("OnEnable");
			return c;
		}

		public T GetComponent<T>() where T : class {
			foreach (Component c in components) {
				if (c is T t && !c.destroyed) return t;
			}
			return null;
		}

		///calls the method of that name on each of its scripts, private ones included
		public void SendMessage(string method) {
			// Unity's SendMessage logs an error when no script has the method; here a missing
			// method is skipped silently.
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour m) m.Message(method);
			}
		}

		internal GameObject CopyInto(Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(name);
			map[this] = copy;
			copy.mActive = mActive;
			copy.transform.parent = parent;
			copy.transform.position = transform.position;
			copy.transform.localScale = transform.localScale;
			copy.transform.eulerAngles = transform.eulerAngles;
			foreach (Component c in components) {
				var cc = (Component)c.MemberwiseCopy();
				cc.gameObject = copy;
				if (cc is MonoBehaviour m) m.started = false;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform.children) child.gameObject.CopyInto(copy.transform, map);
			return copy;
		}
	}

	public class Transform {
		public GameObject gameObject;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;
		internal List<Transform> children = new List<Transform>();
		Transform mParent;
		Vector3 mLocal;

		internal Transform(GameObject owner) { gameObject = owner; }

		/// <summary>
		/// Unlike Unity, a parent's rotation and scale are ignored: the world position is the
		/// parent's plus the local offset.
		/// </summary>
		public Vector3 position {
			get { return mParent == null ? mLocal : mParent.position + mLocal; }
			set { mLocal = mParent == null ? value : value - mParent.position; }
		}

		///keeps the world position, as Unity does
		public Transform parent {
			get { return mParent; }
			set {
				Vector3 p = position;
				if (mParent != null) mParent.children.Remove(this); else Player.roots.Remove(gameObject);
				mParent = value;
				if (value != null) value.children.Add(this); else Player.roots.Add(gameObject);
				position = p;
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		internal object MemberwiseCopy() { return MemberwiseClone(); }

		///points each field that refers inside the copied object at its copy
		internal void Relink(Dictionary<Object, Object> map) {
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.GetValue(this) is Object o && map.TryGetValue(o, out Object copy)) f.SetValue(this, copy);
				}
			}
		}
	}

	public class Behaviour : Component {}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		///finds the message by name, private ones included, as Unity does
		internal void Message(string method) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null) m.Invoke(this, null);
		}

		public void InvokeRepeating(string method, float time, float repeatRate) { Player.Invoke(this, method, time, repeatRate); }
	}

	public class Camera : Behaviour {
		/// <summary>
		/// Unity picks an enabled camera tagged MainCamera; this stub takes the first Camera
		/// component on any active object, with no tag.
		/// </summary>
		public static Camera main { get { return Player.Find<Camera>(); } }

		///screen units are world units around the camera: a plain stand-in for the renderer
		public Vector3 ScreenToWorldPoint(Vector3 point) {
			Vector3 c = transform.position;
			return new Vector3(point.x + c.x, point.y + c.y, point.z);
		}
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public void Play() { Console.WriteLine("play: " + (clip == null ? "" : clip.name)); }
	}

	public class TextAsset : Object {
		public byte[] bytes;
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Random {
		static System.Random sRandom = new System.Random();
		public static float value { get { return (float)sRandom.NextDouble(); } }
		public static int Range(int min, int max) { return sRandom.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)sRandom.NextDouble() * (max - min); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
