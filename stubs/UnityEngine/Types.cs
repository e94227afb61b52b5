// A plain stand-in for the Unity engine, not the engine: values, input, time, animators, bodies,
// cameras and UI elements, each with only what the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public static Vector2 zero => new Vector2();

		public Vector2 (float x, float y){
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct Color {
		public float r, g, b;
		public static Color yellow => new Color(1, 0.92f, 0.016f);

		public Color (float r, float g, float b){
			this.r = r;
			this.g = g;
			this.b = b;
		}
	}

	public static class Mathf {
		public static float Abs (float f) => Math.Abs(f);
		public static float Max (float a, float b) => Math.Max(a, b);
	}

	public static class Time {
		public static float timeScale = 1;
	}

	public enum KeyCode { E, I, P, Escape, Space, C, U, LeftShift }

	public static class Input {
		public static Vector3 mousePosition;

		public static bool GetKey (KeyCode key) => Engine.keys.Contains(key);
		/// <summary>
		/// Same as GetKey here; in Unity it is true only in the frame the key goes down.
		/// </summary>
		public static bool GetKeyDown (KeyCode key) => Engine.keys.Contains(key);
		/// <summary>
		/// The raw value here, where Unity eases keyboard axes toward their target.
		/// </summary>
		public static float GetAxis (string axis) => Engine.axes.GetValueOrDefault(axis);
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds){
			this.seconds = seconds;
		}
	}

	public class Sprite : Object {
	}

	public class RuntimeAnimatorController : Object {
	}

	public struct AnimatorStateInfo {
		internal string tag;

		public bool IsTag (string name) => tag == name;
	}

	// A trigger holds its tagged state for 0.25 s of game time.
	public class Animator : Component {
		public RuntimeAnimatorController runtimeAnimatorController;
		string state;
		double until;
		Dictionary<string, float> floats;

		public void SetTrigger (string name){
			state = name;
			until = Engine.time + 0.25;
		}

		public void SetFloat (string name, float value){
			(floats ??= new Dictionary<string, float>())[name] = value;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer){
			return new AnimatorStateInfo{ tag = Engine.time < until - 1e-6 ? state : "" };
		}
	}

	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component {
		public Vector2 velocity;

		public void AddForce (Vector2 force, ForceMode2D mode = ForceMode2D.Force){
			float k = mode == ForceMode2D.Impulse ? 1 : Engine.dt;
			velocity = new Vector2(velocity.x + force.x * k, velocity.y + force.y * k);
		}
	}

	public class Collider2D : Component {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class Camera : Component {
		public static Camera main => Array.Find(GameObject.FindGameObjectsWithTag("MainCamera"), g => g.GetComponent<Camera>() != null)?.GetComponent<Camera>();

		// 100 pixels a unit, from the camera's position.
		public Vector3 WorldToScreenPoint (Vector3 position){
			return (position - transform.position) * 100;
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Text : Component {
		public string text = "";
		public Color color;
	}
}
