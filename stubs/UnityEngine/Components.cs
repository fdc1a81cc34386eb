// A plain stand-in for the Unity engine's built-in components, not the engine: only the members that
// the game's scripts call. Nothing is drawn or heard; a sound is written as a line on the console.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 forward = new Vector3(0, 0, 1);
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		// Setting the parent keeps the world position.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				Attach(value);
				position = world;
			}
		}

		internal void Attach(Transform value) {
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}

		public void LookAt(Vector3 worldPosition) {
			Vector3 way = worldPosition - position;
			if (way.magnitude > 0) {
				forward = way.normalized;
			}
		}
	}

	public class Rigidbody : Component {
		public bool useGravity = true;
		internal Vector3 velocity;

		public Vector3 position {
			get { return transform.position; }
			set { transform.position = value; }
		}

		public void MovePosition(Vector3 position) {
			transform.position = position;
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public class SphereCollider : Collider {
		public float radius = .5f;
	}

	public class Collision {
		internal Collision(Collider collider) {
			this.collider = collider;
		}

		public Collider collider { get; private set; }

		public GameObject gameObject {
			get { return collider.gameObject; }
		}

		public Transform transform {
			get { return collider.transform; }
		}
	}

	// It keeps the state last played.
	public class Animator : Behaviour {
		public string state { get; private set; }

		public void Play(string stateName) {
			state = stateName;
		}

		public void Stop() {
		}
	}

	// Engine.cs moves an enabled agent straight toward its destination.
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		Vector3? target;

		public Vector3 destination {
			get { return target ?? transform.position; }
			set { target = value; }
		}
	}

	public class NavMeshObstacle : Behaviour {
	}

	public class AudioSource : Behaviour {
		public bool loop;

		public void PlayOneShot(AudioClip clip, float volumeScale) {
			Debug.Log("sound: " + clip?.name);
		}
	}

	// Every clip is a blank placeholder with a name.
	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}

	public class ParticleSystem : Component {
		public void Play() {
		}

		public void Stop() {
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public float fillAmount = 1;
		public Color color = new Color(1, 1, 1, 1);
	}
}

namespace UnityEngine.SceneManagement {
	// PentagramPit only names this namespace.
	public static class SceneManager {
	}
}
