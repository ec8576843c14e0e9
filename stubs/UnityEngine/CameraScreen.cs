// Stand-in for the engine's Camera, Screen and QualitySettings: a perspective camera that looks
// along +z from its position (rotation ignored) on a 720x1280 portrait screen, origin bottom-left.
using System;

namespace UnityEngine
{
	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 720;
		public static int height { get; internal set; } = 1280;
		public static float dpi { get; internal set; } = 320f;
		public static bool fullScreen { get; set; } = true;

		public static Resolution currentResolution
		{
			get { return new Resolution { width = width, height = height }; }
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}

	public class Camera : Behaviour
	{
		float m_aspect = -1f;

		public float fieldOfView { get; set; } = 60f;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture { get; set; }

		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.Objects<Camera>())
					if (c.enabled && c.gameObject.tag == "MainCamera")
						return c;
				return null;
			}
		}

		float pixelWidth { get { return rect.width * Screen.width; } }
		public int pixelHeight { get { return (int)(rect.height * Screen.height); } }

		public float aspect
		{
			get { return m_aspect > 0f ? m_aspect : pixelWidth / (rect.height * Screen.height); }
			set { m_aspect = value; }
		}

		float tanHalf { get { return MathF.Tan(fieldOfView * 0.5f * MathF.PI / 180f); } }

		/// <summary>
		/// Draws nothing here, so a targetTexture keeps whatever it held; Unity renders the
		/// camera's view into it.
		/// </summary>
		public void Render()
		{
		}

		public Ray ScreenPointToRay(Vector3 _pos)
		{
			float nx = (_pos.x - rect.x * Screen.width) / pixelWidth * 2f - 1f;
			float ny = (_pos.y - rect.y * Screen.height) / (rect.height * Screen.height) * 2f - 1f;
			return new Ray(transform.position, new Vector3(nx * tanHalf * aspect, ny * tanHalf, 1f));
		}

		public Vector3 WorldToScreenPoint(Vector3 _position)
		{
			Vector3 d = _position - transform.position;
			float nx = d.x / (d.z * tanHalf * aspect), ny = d.y / (d.z * tanHalf);
			return new Vector3(rect.x * Screen.width + (nx + 1f) * 0.5f * pixelWidth, rect.y * Screen.height + (ny + 1f) * 0.5f * rect.height * Screen.height, d.z);
		}
	}
}
