// A plain stand-in for the Unity engine, not the engine: the objects, components and coroutines that
// the game's scripts call, with only the behaviour they rely on. Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// A destroyed object counts as null, as in Unity.
		public static implicit operator bool(Object obj) {
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			return a ? ReferenceEquals(a, b) : !b;
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		// The object leaves the scene at the end of the frame.
		public static void Destroy(Object obj) {
			Engine.destroying.Add(obj);
		}

		public static void DestroyObject(Object obj) {
			Destroy(obj);
		}

		// There is only one scene, so nothing is unloaded.
		public static void DontDestroyOnLoad(Object target) {
		}

		public static T Instantiate<T>(T original) where T : Object {
			GameObject copy = Copy(original as GameObject, null);
			copy.SetActive(true);
			return copy as T;
		}

		// Copies the public fields of each component, as Unity's serialisation does; the rest start fresh.
		static GameObject Copy(GameObject original, Transform parent) {
			GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
			copy.activeSelf = parent != null && original.activeSelf;
			copy.transform.Attach(parent);
			copy.tag = original.tag;
			foreach (Component component in original.components) {
				Component target = component is Transform ? copy.transform : copy.AddComponent(component.GetType());
				foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					field.SetValue(target, field.GetValue(component));
				}
			}
			foreach (Transform child in original.transform.children) {
				Copy(child.gameObject, copy.transform);
			}
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		// Awake runs on the first activation.
		public void SetActive(bool value) {
			activeSelf = value;
			if (activeInHierarchy) {
				Awaken();
			}
		}

		void Awaken() {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) {
				behaviour.Awaken();
			}
			foreach (Transform child in transform.children.ToArray()) {
				if (child.gameObject.activeSelf) {
					child.gameObject.Awaken();
				}
			}
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type) {
			foreach (RequireComponentAttribute required in type.GetCustomAttributes(typeof(RequireComponentAttribute), true)) {
				if (!components.Any(required.type.IsInstanceOfType)) {
					AddComponent(required.type);
				}
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour && activeInHierarchy) {
				behaviour.Awaken();
			}
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		// Itself first, then its children.
		public T GetComponentInChildren<T>() {
			T found = GetComponent<T>();
			foreach (Transform child in transform.children) {
				if (found == null) {
					found = child.gameObject.GetComponentInChildren<T>();
				}
			}
			return found;
		}

		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) {
				Engine.Send(behaviour, methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() {
			return gameObject.GetComponentInChildren<T>();
		}

		public void SendMessage(string methodName) {
			gameObject.SendMessage(methodName);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		internal void Awaken() {
			if (!awake) {
				awake = true;
				Engine.Send(this, "Awake");
			}
		}

		// The coroutine runs to its first yield at once.
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine coroutine = new Coroutine { routine = routine };
			coroutines.Add(coroutine);
			coroutine.Resume();
			return coroutine;
		}

		public void StopCoroutine(Coroutine coroutine) {
			coroutine.done = true;
		}

		public void StopAllCoroutines() {
			foreach (Coroutine coroutine in coroutines) {
				coroutine.done |= coroutine.invoked == null;
			}
		}

		public void Invoke(string methodName, float time) {
			StartCoroutine(Invoking(methodName, time)).invoked = methodName;
		}

		public void CancelInvoke(string methodName) {
			foreach (Coroutine coroutine in coroutines) {
				coroutine.done |= coroutine.invoked == methodName;
			}
		}

		IEnumerator Invoking(string methodName, float time) {
			yield return new WaitForSeconds(time);
			Engine.Send(this, methodName);
		}
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal float resumeAt;
		internal bool done;
		internal string invoked;

		// After yield return null it resumes the next frame, after WaitForSeconds once that time has passed.
		internal void Resume() {
			if (done || !routine.MoveNext()) {
				done = true;
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			resumeAt = Time.time + (wait == null ? Time.deltaTime : wait.seconds) - .001f;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class RequireComponentAttribute : Attribute {
		internal Type type;

		public RequireComponentAttribute(Type type) {
			this.type = type;
		}
	}
}
