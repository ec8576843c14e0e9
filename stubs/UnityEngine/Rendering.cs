// Stand-in for the engine's render components: Renderer and its kinds, Material, ParticleSystem,
// Animator, Canvas and CanvasGroup. They draw nothing and keep what is set on them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Color color
		{
			get { Color c; return colors.TryGetValue("_Color", out c) ? c : Color.white; }
			set { colors["_Color"] = value; }
		}

		public void SetColor(string _name, Color _value)
		{
			colors[_name] = _value;
		}

		/// <summary>
		/// The texture is not kept, unlike Unity's Material, which stores it under the given name.
		/// </summary>
		public void SetTexture(string _name, Texture _value)
		{
		}
	}

	public class Renderer : Component
	{
		static readonly List<string> layers = new List<string> { "Default" };
		Material m_material;

		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public int sortingLayerID { get; set; }

		public Material material
		{
			get { return m_material ?? (m_material = new Material()); }
			set { m_material = value; }
		}

		public string sortingLayerName
		{
			get { return sortingLayerID >= 0 && sortingLayerID < layers.Count ? layers[sortingLayerID] : ""; }
			set
			{
				if (!layers.Contains(value))
					layers.Add(value);
				sortingLayerID = layers.IndexOf(value);
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		internal List<Vector3> positions = new List<Vector3> { new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 1f) };

		public void SetVertexCount(int _count)
		{
			while (positions.Count > _count)
				positions.RemoveAt(positions.Count - 1);
			while (positions.Count < _count)
				positions.Add(new Vector3(0f, 0f, 0f));
		}

		public void SetPosition(int _index, Vector3 _position)
		{
			positions[_index] = _position;
		}
	}

	// Alive while it emits (for duration, or always when looping) and while emitted particles live.
	public class ParticleSystem : Component
	{
		public float duration = 5f;
		public float startLifetime = 5f;
		public bool playOnAwake = true;
		public bool loop { get; set; } = true;
		public float emissionRate { get; set; } = 10f;
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;
		public Color startColor { get; set; } = Color.white;
		internal bool playing;
		internal float playStart, particlesUntil;
		bool activeSeen;

		protected internal override void OnCreated()
		{
			SyncActive();
		}

		// Called by the engine when the object's active state may have changed: plays on activation.
		internal void SyncActive()
		{
			bool a = gameObject.inScene && gameObject.activeInHierarchy;
			if (a && !activeSeen && playOnAwake)
			{
				playing = false;
				Clear();
				Play();
			}
			activeSeen = a;
		}

		bool emitting { get { return playing && (loop || Time.time - playStart < duration); } }

		public bool IsAlive()
		{
			return emitting || Time.time < particlesUntil || (playing && emissionRate > 0f && Time.time < playStart + duration + startLifetime);
		}

		public void Play()
		{
			if (!emitting)
				playStart = Time.time;
			playing = true;
		}

		public void Stop()
		{
			if (emitting && emissionRate > 0f)
				particlesUntil = System.Math.Max(particlesUntil, Time.time + startLifetime);
			playing = false;
		}

		public void Clear()
		{
			particlesUntil = 0f;
		}

		public void Emit(int _count)
		{
			// The count is ignored: any call, even with zero, keeps IsAlive true for
			// startLifetime, unlike Unity, which adds that many particles.
			particlesUntil = Time.time + startLifetime;
		}
	}

	public class Animator : Behaviour
	{
		internal string state;

		public void Play(string _stateName, int _layer, float _normalizedTime)
		{
			// Only the state name is kept; the layer and normalized time are ignored.
			state = _stateName;
		}
	}

	public class Canvas : Component
	{
		public int sortingLayerID { get; set; }
		public int sortingOrder { get; set; }
	}

	public class CanvasGroup : Component
	{
		public bool blocksRaycasts { get; set; } = true;
		public bool interactable { get; set; } = true;
	}
}
