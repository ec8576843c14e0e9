// Stand-in for the engine's textures and sprites: Texture, Texture2D and RenderTexture keep real
// pixels (bottom row first), Sprite keeps its texture, rect, pivot in pixels and border.
using System;

namespace UnityEngine
{
	public enum FilterMode
	{
		Point,
		Bilinear,
		Trilinear
	}

	public enum TextureWrapMode
	{
		Repeat,
		Clamp
	}

	public enum TextureFormat
	{
		RGB24 = 3,
		ARGB32 = 5
	}

	public enum SpriteMeshType
	{
		FullRect,
		Tight
	}

	public class Texture : Object
	{
		internal Color[] pixels;

		public int width { get; set; }
		public int height { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }

		internal Texture(int _width, int _height)
		{
			width = _width;
			height = _height;
			pixels = new Color[_width * _height];
		}
	}

	public class Texture2D : Texture
	{
		/// <summary>
		/// The format is ignored, so an RGB24 texture keeps the alpha it is given, unlike Unity,
		/// where RGB24 pixels read back with alpha 1.
		/// </summary>
		public Texture2D(int _width, int _height, TextureFormat _format, bool _mipChain) : base(_width, _height)
		{
		}

		internal static Texture2D Blank(string _name)
		{
			Texture2D t = new Texture2D(8, 8, TextureFormat.ARGB32, false);
			for (int i = 0; i < t.pixels.Length; i++)
				t.pixels[i] = Color.white;
			t.name = _name;
			return t;
		}

		public Color GetPixel(int _x, int _y)
		{
			// Out-of-range coordinates are always clamped, whatever wrapMode is, unlike Unity,
			// which repeats them under TextureWrapMode.Repeat.
			_x = Math.Clamp(_x, 0, width - 1);
			_y = Math.Clamp(_y, 0, height - 1);
			return pixels[_x + _y * width];
		}

		public Color[] GetPixels(int _x, int _y, int _blockWidth, int _blockHeight)
		{
			Color[] r = new Color[_blockWidth * _blockHeight];
			for (int y = 0; y < _blockHeight; y++)
				Array.Copy(pixels, _x + (_y + y) * width, r, y * _blockWidth, _blockWidth);
			return r;
		}

		public void SetPixel(int _x, int _y, Color _color)
		{
			if (_x >= 0 && _y >= 0 && _x < width && _y < height)
				pixels[_x + _y * width] = _color;
		}

		public void SetPixels(Color[] _colors)
		{
			Array.Copy(_colors, pixels, pixels.Length);
		}

		public void Apply()
		{
		}

		public void ReadPixels(Rect _source, int _destX, int _destY)
		{
			RenderTexture src = RenderTexture.active;
			if (src == null)
				return;
			int sx = (int)_source.x, sy = (int)_source.y;
			for (int y = 0; y < (int)_source.height; y++)
				for (int x = 0; x < (int)_source.width; x++)
					if (sx + x < src.width && sy + y < src.height)
						SetPixel(_destX + x, _destY + y, src.pixels[sx + x + (sy + y) * src.width]);
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }

		public RenderTexture(int _width, int _height, int _depth) : base(_width, _height)
		{
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }
		public Vector4 border { get; private set; }

		public static Sprite Create(Texture2D _texture, Rect _rect, Vector2 _pivot, float _pixelsPerUnit)
		{
			return Create(_texture, _rect, _pivot, _pixelsPerUnit, 0, SpriteMeshType.Tight, new Vector4(0f, 0f, 0f, 0f));
		}

		public static Sprite Create(Texture2D _texture, Rect _rect, Vector2 _pivot, float _pixelsPerUnit, uint _extrude, SpriteMeshType _meshType, Vector4 _border)
		{
			Sprite s = new Sprite();
			s.texture = _texture;
			s.rect = _rect;
			s.pivot = new Vector2(_pivot.x * _rect.width, _pivot.y * _rect.height);
			s.pixelsPerUnit = _pixelsPerUnit;
			s.border = _border;
			return s;
		}

		internal static Sprite Blank(string _name)
		{
			Sprite s = Create(Texture2D.Blank(_name), new Rect(0f, 0f, 8f, 8f), new Vector2(0.5f, 0.5f), 100f);
			s.name = _name;
			return s;
		}
	}
}
