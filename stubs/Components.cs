// Stands in for the Unity engine: renderers, camera, sound, animation, materials and the other assets the scripts hold.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;

		public Material material
		{
			// Returns the shared material itself, creating one named Default if none is set, where
			// Unity gives each renderer its own copy on first access.
			get { return sharedMaterial ?? (sharedMaterial = new Material("Default")); }
			set { sharedMaterial = value; }
		}
	}

	public class Material : Object
	{
		public Shader shader = new Shader();
		public Color color = Color.white;

		public Material(string contents) { name = contents; }

		public bool SetPass(int pass) { return true; }
	}

	public class Shader : Object {}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;

		/// <summary>The enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject candidate in GameObject.all)
					if (candidate.tag == "MainCamera" && candidate.activeInHierarchy && candidate.camera is Camera camera && camera.enabled)
						return camera;
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		/// <summary>
		/// The screen point becomes the ray's direction unchanged, with no projection, unlike
		/// Unity.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, position); }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public float panLevel = 1;

		public void PlayOneShot(AudioClip clip, float volumeScale) {}
	}

	public class AudioClip : Object {}

	public class AnimationClip : Object {}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool isPlaying;

		public bool Play()
		{
			isPlaying = clip != null;
			return isPlaying;
		}
	}

	public class Texture : Object {}

	public class Texture2D : Texture {}

	public class Sprite : Object {}

	public class GUITexture : Behaviour
	{
		public Texture texture;
	}

	public class GUISkin : Object {}

	public class GUI
	{
		public static GUISkin skin;
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>Keeps the line vertices of the frame, so that the start can report them; nothing is drawn.</summary>
	public class GL
	{
		public const int LINES = 1;
		static List<Vector3> drawing = new List<Vector3>();
		public static List<Vector3> drawnLastFrame = new List<Vector3>();

		public static void Begin(int mode) {}
		public static void Color(Color c) {}
		public static void Vertex3(float x, float y, float z) { drawing.Add(new Vector3(x, y, z)); }
		public static void End() {}
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor, float depth) {}

		internal static void EndFrame()
		{
			drawnLastFrame = drawing;
			drawing = new List<Vector3>();
		}
	}
}
