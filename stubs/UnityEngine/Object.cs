// Stands in for the Unity engine: objects and their components, with no scene file behind them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// The renderer and audio source are not carried over to the copy in this stub, unlike
		/// Unity, which clones them with the object.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var from = (GameObject) original;
			var copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
			copy.transform.localScale = from.transform.localScale;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in from.components) {
				var k = (Component) c.MemberwiseClone();
				k.gameObject = copy;
				copy.components.Add(k);
			}
			foreach (var b in copy.components.OfType<MonoBehaviour>())
				Engine.Awake(b);
			return copy;
		}

		/// <summary>
		/// Only a GameObject can be destroyed here; a component fails the cast, unlike Unity, which
		/// removes just that component.
		/// </summary>
		public static void Destroy(Object obj) {
			Engine.destroyed.Add((GameObject) obj);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform = new Transform();
		public Renderer renderer;
		public AudioSource audio;
		internal List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public void SetActive(bool value) => activeSelf = value;

		public static GameObject Find(string name) => Engine.Live().FirstOrDefault(o => o.name == name);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(o => o.tag == tag).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => gameObject.audio;
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			Engine.Run(this, routine);
			return new Coroutine { routine = routine };
		}

		public void StopCoroutine(Coroutine coroutine) => Engine.Stop(coroutine.routine);
	}

	public class Coroutine {
		internal IEnumerator routine;
	}

	public class Transform {
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public void Translate(Vector3 translation, Space relativeTo) => position = position + translation;
	}

	public enum Space { World }

	public class Renderer {
		public Material[] materials;
		public Material material => materials[0];
	}

	public class Material {
		public Texture2D mainTexture;
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
	}

	public class Texture2D : Object { }

	public class AudioClip : Object { }

	// There is no sound device: a clip plays nothing.
	public class AudioSource {
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
	}

	public class Collision {
		public GameObject gameObject;
	}
}
