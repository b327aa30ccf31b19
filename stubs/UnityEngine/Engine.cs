// Stands in for the Unity engine's player: the live objects and the frame loop that runs their behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static HashSet<GameObject> destroyed = new HashSet<GameObject>();
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
		static List<(MonoBehaviour owner, IEnumerator routine, float wake)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

		public static void Reset() {
			objects.Clear();
			destroyed.Clear();
			touching.Clear();
			routines.Clear();
			quit = false;
			Time.frames = 0;
		}

		public static void Frame() {
			Time.frames++;
			foreach (var b in Behaviours().Where(b => !b.awoken))
				Awake(b);
			foreach (var b in Behaviours().Where(b => !b.started)) {
				b.started = true;
				Send(b, "Start");
			}
			// FixedUpdate runs exactly once per frame in this stub, unlike Unity, which runs it as
			// many times as the fixed timestep fits into the elapsed time, possibly zero.
			foreach (var b in Behaviours())
				Send(b, "FixedUpdate");
			Contacts();
			foreach (var b in Behaviours())
				Send(b, "Update");
			foreach (var r in routines.ToList())
				if (Time.time >= r.wake - 0.001f) {
					routines.Remove(r);
					Run(r.owner, r.routine);
				}
			GUI.drawn.Clear();
			foreach (var b in Behaviours())
				Send(b, "OnGUI");
			objects.RemoveAll(destroyed.Contains);
			routines.RemoveAll(r => destroyed.Contains(r.owner.gameObject));
			destroyed.Clear();
			Input.touches = new Touch[0];
			Input.keyDown = null;
			Input.click = null;
		}

		internal static IEnumerable<GameObject> Live() => objects.Where(o => o.activeSelf);

		static List<MonoBehaviour> Behaviours() => Live().SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

		// The scripts declare their messages public virtual, not override, so they are called by name.
		static void Send(Component c, string message, params object[] args) => c.GetType().GetMethod(message)?.Invoke(c, args);

		internal static void Awake(MonoBehaviour b) {
			b.awoken = true;
			Send(b, "Awake");
		}

		internal static void Run(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext())
				routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
		}

		internal static void Stop(IEnumerator routine) => routines.RemoveAll(r => r.routine == routine);

		// With no physics engine, a contact begins when two boxes (position plus or minus half the scale) begin to overlap.
		static void Contacts() {
			var live = Live().ToList();
			var now = new HashSet<(GameObject, GameObject)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++) {
					GameObject a = live[i], b = live[j];
					if (!Overlap(a.transform, b.transform))
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					foreach (var c in a.components.ToList())
						Send(c, "OnCollisionEnter", new Collision { gameObject = b });
					foreach (var c in b.components.ToList())
						Send(c, "OnCollisionEnter", new Collision { gameObject = a });
				}
			touching = now;
		}

		static bool Overlap(Transform a, Transform b) =>
			Math.Abs(a.position.x - b.position.x) * 2 < a.localScale.x + b.localScale.x
			&& Math.Abs(a.position.y - b.position.y) * 2 < a.localScale.y + b.localScale.y
			&& Math.Abs(a.position.z - b.position.z) * 2 < a.localScale.z + b.localScale.z;
	}

	public static class Time {
		internal static int frames;
		/// <summary>
		/// deltaTime is fixed at 0.02 seconds here, unlike Unity, where it is the measured length
		/// of the last frame.
		/// </summary>
		public static float deltaTime => 0.02f;
		public static float time => frames * deltaTime;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Application {
		public static void Quit() => Engine.quit = true;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}
}
