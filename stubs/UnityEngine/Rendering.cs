// Stand-in for the Unity engine (UnityEngine): rendering (renderers, materials, sprites, camera,
// animator). Nothing is drawn; each holds the state scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			Shader s;
			if (!found.TryGetValue(name, out s) || s == null)
			{
				found[name] = s = new Shader { name = name };
			}
			return s;
		}
	}

	public class Material : Object
	{
		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			color = source.color;
			mainTextureScale = source.mainTextureScale;
			colors = new Dictionary<string, Color>(source.colors);
		}

		public Shader shader;
		public Color color = Color.white;
		public Vector2 mainTextureScale = Vector2.one;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		// "_Color" is the main color, the one `color` reads and writes.
		public void SetColor(string propertyName, Color value)
		{
			if (propertyName == "_Color")
				color = value;
			else
				colors[propertyName] = value;
		}
	}

	public class Sprite : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;

		// One material per renderer here: Unity's per-renderer copy is not needed by the scripts.
		public Material material
		{
			get { return sharedMaterial; }
			set { sharedMaterial = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		public float startWidth = 1f;
		public bool useWorldSpace = true;
		[SerializeField] List<Vector3> points = new List<Vector3> { Vector3.zero, Vector3.zero };

		public int positionCount
		{
			get { return points.Count; }
			set
			{
				while (points.Count > value)
					points.RemoveAt(points.Count - 1);
				while (points.Count < value)
					points.Add(Vector3.zero);
			}
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index >= points.Count)
				positionCount = index + 1;
			points[index] = position;
		}

		// As in Unity, only the first positionCount points are set.
		public void SetPositions(Vector3[] positions)
		{
			for (int i = 0; i < positions.Length && i < points.Count; i++)
				points[i] = positions[i];
		}
	}

	public class TrailRenderer : Renderer
	{
		public float widthMultiplier = 1f;

		// The trail has no points to drop here.
		public void Clear()
		{
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public int fontSize;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		[SerializeField] bool playing;

		public bool isPlaying
		{
			get { return playing; }
		}

		public void Play()
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<int, bool> parameters = new Dictionary<int, bool>();

		// 32-bit FNV-1a: the same id for the same name in every run.
		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name)
			{
				h = (h ^ c) * 16777619;
			}
			return (int)h;
		}

		public void SetBool(int id, bool value) { parameters[id] = value; }
		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
		public void SetTrigger(int id) { parameters[id] = true; }
		public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }

		// A trigger reads as true once set (nothing plays it off here).
		public bool GetBool(int id)
		{
			bool v;
			return parameters.TryGetValue(id, out v) && v;
		}

		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
	}

	// An orthographic camera at its transform position looking along +z.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic = true;

		// The first active, enabled camera tagged "MainCamera", else the first active one.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
				{
					if (!c.isActiveAndEnabled)
						continue;
					if (c.CompareTag("MainCamera"))
						return c;
					if (first == null)
						first = c;
				}
				return first;
			}
		}

		float HalfWidth
		{
			get { return orthographicSize * Screen.width / Screen.height; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * HalfWidth, c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 v = WorldToViewportPoint(w);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / HalfWidth * 0.5f + 0.5f, (w.y - c.y) / orthographicSize * 0.5f + 0.5f, w.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 o = ScreenToWorldPoint(new Vector3(p.x, p.y, 0f));
			return new Ray(o, Vector3.forward);
		}
	}
}
