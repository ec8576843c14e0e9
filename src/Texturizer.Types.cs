/*
 * Declares the serializable structs Texturizer exposes: colour settings, and sprite patches with
 * frame and x/y position fields.
 */
using UnityEngine;

public partial class Texturizer : MonoBehaviour {
	[System.Serializable] public struct ColorConfig
	{
		public float bright;
		public float saturation;
		public float hue;
		public Color color;
	}
	
	[System.Serializable] public struct Patch
	{
		public Sprite patch;
		public int chibi;
		public int frame;
		public int xPos;
		public int yPos;
	}
}
