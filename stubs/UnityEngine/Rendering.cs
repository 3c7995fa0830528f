// Stand-in for Unity's engine: renderers, sprites, text, the orthographic camera, the screen and Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Rect rect;
		// Host side: a blank sprite of the given size in pixels, 100 to a unit.
		public Sprite(string name, float width, float height) { this.name = name; rect = new Rect(0, 0, width, height); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		internal virtual Vector2 localSize { get { return Vector2.zero; } }

		public Bounds bounds { get { return Engine.WorldBounds(transform, Vector2.zero, localSize); } }

		// Seen by the main camera: its bounds meet the camera's view.
		public bool isVisible
		{
			get
			{
				Camera c = Camera.main;
				return enabled && gameObject.activeInHierarchy && c != null && bounds.Intersects(c.view);
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		internal override Vector2 localSize { get { return sprite == null ? Vector2.zero : sprite.rect.size / 100; } }
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}

		internal Bounds view
		{
			get
			{
				Vector3 c = transform.position;
				return new Bounds(new Vector3(c.x, c.y, 0), new Vector3(2 * orthographicSize * aspect, 2 * orthographicSize, float.MaxValue));
			}
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 c = transform.position;
			float w = orthographicSize * aspect;
			return new Ray(new Vector3(c.x + (p.x / Screen.width * 2 - 1) * w, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z), Vector3.forward);
		}

		// Host side: the screen pixel a world point is drawn at.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float w = orthographicSize * aspect;
			return new Vector3(((p.x - c.x) / w + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width = 480;
		public static int height = 800;
		public static int sleepTimeout;
	}

	public static class Resources
	{
		// Host side: where the Resources folder is; by default the one copied beside the program.
		public static string root = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");
		static Dictionary<string, Object[]> loaded = new Dictionary<string, Object[]>();

		// Sprites from the PNG files of the folder, by name, sized from each file's header.
		public static T[] LoadAll<T>(string path) where T : Object
		{
			Object[] found;
			if (!loaded.TryGetValue(path, out found))
			{
				string[] files = Directory.GetFiles(Path.Combine(root, path), "*.png");
				Array.Sort(files, StringComparer.Ordinal);
				found = new Object[files.Length];
				for (int i = 0; i < files.Length; i++)
				{
					byte[] h = new byte[24];
					using (FileStream s = File.OpenRead(files[i])) s.ReadExactly(h, 0, 24);
					found[i] = new Sprite(Path.GetFileNameWithoutExtension(files[i]), h[16] << 24 | h[17] << 16 | h[18] << 8 | h[19], h[20] << 24 | h[21] << 16 | h[22] << 8 | h[23]);
				}
				loaded[path] = found;
			}
			return Array.ConvertAll(found, o => (T)o);
		}
	}
}
