// A plain stand-in for the Unity engine, not the engine: a scene of objects, messages by name,
// frames, coroutines, timed destroys and level loads. No rendering, no physics beyond moving bodies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation){
			GameObject go = GameObject.Copy((GameObject)original);
			go.name += "(Clone)";
			// Every clone is active here, while Unity keeps the original's own active state.
			go.self = true;
			go.transform.position = position;
			go.transform.rotation = rotation;
			go.Tell("Awake", null, true);
			return go;
		}

		public static void Destroy (Object obj, float t = 0){
			// Only whole objects can be destroyed here; Unity can also destroy a single component,
			// where this cast throws.
			Engine.doomed.Add(((GameObject)obj, Engine.time + t));
		}
	}

	public class GameObject : Object {
		public Transform transform;
		public string tag = "Untagged";
		internal bool self = true, dead;
		internal List<Component> comps = new List<Component>();

		public GameObject (string name){
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		internal bool active => self && !dead && (transform.parent == null || transform.parent.gameObject.active);

		public void SetActive (bool on){
			// Unlike Unity, no OnEnable or OnDisable is sent here.
			self = on;
		}

		public T GetComponent<T> (){
			foreach( Component c in comps ){
				if( c is T t ) return t;
			}
			return default;
		}

		public T AddComponent<T> () where T : Component, new(){
			T c = new T();
			c.gameObject = this;
			if( c is Transform t ){
				comps.Remove(transform);
				transform = t;
			}
			comps.Add(c);
			if( !Engine.loading && active && c is MonoBehaviour m ) m.Send("Awake", null);
			return c;
		}

		public void SendMessage (string name, object arg){
			Tell(name, arg, false);
		}

		// Sends a message to this object's scripts, or to those of its whole active tree.
		internal void Tell (string name, object arg, bool tree){
			if( dead ) return;
			foreach( Component c in comps.ToArray() ){
				if( c is MonoBehaviour m ) m.Send(name, arg);
			}
			if( tree ){
				foreach( Transform k in transform.kids.ToArray() ){
					if( k.gameObject.active ) k.gameObject.Tell(name, arg, true);
				}
			}
		}

		internal static GameObject Copy (GameObject o){
			GameObject go = new GameObject(o.name);
			go.tag = o.tag;
			go.self = o.self;
			go.comps.Clear();
			foreach( Component c in o.comps ){
				Component n = c.Copy(go);
				if( n is Transform t ){
					t.parent = null;
					t.kids = new List<Transform>();
					go.transform = t;
				}
				go.comps.Add(n);
			}
			foreach( Transform k in o.transform.kids ){
				Copy(k.gameObject).transform.SetParent(go.transform);
			}
			return go;
		}

		public static GameObject Find (string name){
			return Engine.scene.Find(g => g.active && g.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag){
			return Engine.scene.Find(g => g.active && g.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag){
			return Engine.scene.FindAll(g => g.active && g.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T> (){
			return gameObject.GetComponent<T>();
		}

		public bool CompareTag (string tag){
			return gameObject.tag == tag;
		}

		internal Component Copy (GameObject go){
			Component c = (Component)MemberwiseClone();
			c.gameObject = go;
			if( c is MonoBehaviour m ) m.started = false;
			return c;
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public static void print (object message){
			Console.Error.WriteLine(message);
		}

		public void StartCoroutine (IEnumerator routine){
			Engine.Step(this, routine);
		}

		// Calls a method by name, with the argument where it takes one; what it throws is printed.
		internal void Send (string name, object arg){
			MethodInfo f = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try{
				// A missing method is skipped silently, where Unity's SendMessage logs an error by
				// default when nothing receives it.
				f?.Invoke(this, f.GetParameters().Length == 0 ? null : new[]{ arg });
			} catch( TargetInvocationException e ){
				print(e.InnerException);
			}
		}
	}

	public class Transform : Component {
		public Vector3 position, localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		internal Transform parent;
		internal List<Transform> kids = new List<Transform>();

		/// <summary>
		/// Fixed here, unlike Unity, where right turns with the rotation.
		/// </summary>
		public Vector3 right => new Vector3(1, 0, 0);
		public int childCount => kids.Count;

		public Transform GetChild (int index){
			return kids[index];
		}

		public void SetParent (Transform p){
			SetParent(p, true);
		}

		/// <summary>
		/// The flag is ignored and positions are not relative to the parent, so a child does not
		/// follow its parent as it does in Unity.
		/// </summary>
		public void SetParent (Transform p, bool worldPositionStays){
			if( p == this ) return;
			parent?.kids.Remove(this);
			parent = p;
			p?.kids.Add(this);
		}
	}

	public class RectTransform : Transform {
	}

	public static class Application {
		public static int loadedLevel;

		public static void LoadLevel (int index){
			foreach( GameObject g in Engine.scene ) g.dead = true;
			Engine.scene.Clear();
			Engine.doomed.Clear();
			Engine.loading = true;
			Engine.loaders[index]();
			Engine.loading = false;
			loadedLevel = index;
			Engine.Tell("Awake", null, false);
			Engine.Tell("OnLevelWasLoaded", index, false);
		}

		public static void Quit (){
			Engine.quit = true;
		}
	}

	/// <summary>
	/// Not in Unity: the host's hooks. A level's loader, the frame's input, and one frame of 1/60 s.
	/// </summary>
	public static class Engine {
		public static Dictionary<int, Action> loaders = new Dictionary<int, Action>();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool quit;
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<(GameObject, double)> doomed = new List<(GameObject, double)>();
		internal static List<(MonoBehaviour, IEnumerator, double, int)> routines = new List<(MonoBehaviour, IEnumerator, double, int)>();
		internal static double time;
		internal static float dt;
		internal static int frame;
		internal static bool loading;

		public static void Frame (Action physics, Action clicks){
			dt = Time.timeScale / 60;
			time += dt;
			frame++;
			Tell(null, null, true);
			if( Time.timeScale > 0 ) Try(physics);
			Try(clicks);
			Tell("Update", null, true);
			foreach( var r in routines.ToArray() ){
				if( r.Item1.gameObject.dead || frame > r.Item4 && time >= r.Item3 - 1e-6 ){
					routines.Remove(r);
					if( !r.Item1.gameObject.dead ) Step(r.Item1, r.Item2);
				}
			}
			foreach( GameObject g in scene ){
				Rigidbody2D rb = g.GetComponent<Rigidbody2D>();
				if( rb != null && g.active ){
					g.transform.position = new Vector3(g.transform.position.x + rb.velocity.x * dt, g.transform.position.y + rb.velocity.y * dt, g.transform.position.z);
				}
			}
			foreach( var d in doomed.ToArray() ){
				if( time >= d.Item2 - 1e-6 ){
					doomed.Remove(d);
					Kill(d.Item1.transform);
				}
			}
			keys.Clear();
			axes.Clear();
		}

		static void Try (Action a){
			try{
				a?.Invoke();
			} catch( Exception e ){
				MonoBehaviour.print(e);
			}
		}

		static void Kill (Transform t){
			t.SetParent(null);
			t.gameObject.dead = true;
			scene.Remove(t.gameObject);
			foreach( Transform k in t.kids.ToArray() ) Kill(k);
		}

		// Sends the message to active objects in the order made, first starting what has not started.
		internal static void Tell (string name, object arg, bool start){
			foreach( GameObject g in scene.ToArray() ){
				foreach( Component c in g.comps.ToArray() ){
					if( c is MonoBehaviour m && g.active ){
						if( start && !m.started ){
							m.started = true;
							m.Send("Start", null);
						}
						if( name != null ) m.Send(name, arg);
					}
				}
			}
		}

		internal static void Step (MonoBehaviour m, IEnumerator e){
			try{
				if( e.MoveNext() ){
					double wait = e.Current is WaitForSeconds w ? w.seconds : 0;
					routines.Add((m, e, time + wait, frame));
				}
			} catch( Exception x ){
				MonoBehaviour.print(x);
			}
		}
	}
}
