// Stand-in for the Unity engine (UnityEngine): assets, renderers, GUI elements, the camera and the screen.
// Nothing is drawn: these keep the state that the app's scripts set and read.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Mesh : Object
	{
	}

	public class Font : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
		internal Renderer owner;
	}

	public class Renderer : Component
	{
		Material[] shared = new Material[0];

		public Material[] materials
		{
			get { return (Material[])shared.Clone(); }
			set { shared = (Material[])value.Clone(); }
		}

		// This renderer's own copy of its first material, made once, as Unity does.
		public Material material
		{
			get
			{
				if (shared[0].owner != this)
				{
					Material copy = new Material { name = shared[0].name + " (Instance)", mainTexture = shared[0].mainTexture, owner = this };
					material = copy;
				}
				return shared[0];
			}
			set
			{
				Material[] copy = shared.Length > 0 ? (Material[])shared.Clone() : new Material[1];
				copy[0] = value;
				shared = copy;
			}
		}

		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		internal Rect screenRect
		{
			get { return new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height); }
		}
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public Vector2 pixelOffset;
		public Color color = new Color(1, 1, 1, 1);

		// Sized from the text: 8 pixels a character, 16 high.
		public Rect GetScreenRect()
		{
			return new Rect(transform.position.x * Screen.width + pixelOffset.x, transform.position.y * Screen.height + pixelOffset.y, text.Length * 8, 16);
		}
	}

	// A perspective camera looking along its transform's forward.
	public class Camera : Behaviour
	{
		const float fieldOfView = 60;

		public static Camera main
		{
			get
			{
				GameObject tagged = FrameLoop.objects.Find(go => go.active && go.tag == "MainCamera");
				return tagged == null ? null : tagged.GetComponent<Camera>();
			}
		}

		public static Camera mainCamera { get { return main; } }

		float focal { get { return Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(Screen.width / 2f + local.x / local.z * focal, Screen.height / 2f + local.y / local.z * focal, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 local = new Vector3((position.x - Screen.width / 2f) / focal, (position.y - Screen.height / 2f) / focal, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	// Set by the host.
	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static bool fullScreen;

		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
	}

	public static class Application
	{
		public static int targetFrameRate;
	}
}
