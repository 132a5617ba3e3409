// Stand-in for the Unity engine's GUI layer (not Unity and no renderer): GUITexture, GUIText and the
// immediate GUI, whose calls are recorded into the frame's draw list with their matrix's angle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() { return "(" + x.ToString("0.#") + ", " + y.ToString("0.#") + ", " + width.ToString("0.#") + ", " + height.ToString("0.#") + ")"; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
	}

	/// <summary>
	/// This holds no styles, unlike Unity's GUISkin.
	/// </summary>
	public class GUISkin : Object
	{
	}

	// A picture placed in screen fractions: centred at the position, as large as the scale.
	public class GUITexture : Component
	{
		public Texture2D texture;

		public Rect pixelRect
		{
			get
			{
				Vector3 p = transform.position, s = transform.localScale;
				return new Rect((p.x - s.x / 2) * Screen.width, (p.y - s.y / 2) * Screen.height, s.x * Screen.width, s.y * Screen.height);
			}
		}

		public bool HitTest(Vector3 screenPosition)
		{
			var r = pixelRect;
			return screenPosition.x >= r.x && screenPosition.x <= r.x + r.width && screenPosition.y >= r.y && screenPosition.y <= r.y + r.height;
		}
	}

	public class GUIText : Component
	{
		public string text = "";
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;
		public static GUISkin skin;
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 offset;

		/// <summary>
		/// Nothing is rendered; the call is only recorded for show. Unity draws the image.
		/// </summary>
		public static void DrawTexture(Rect position, Texture2D image) { Record(image?.name, position); }
		public static void Label(Rect position, Texture2D image) { Record(image?.name, position); }
		/// <summary>
		/// The style is ignored here, while Unity draws the text with it.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Record("\"" + text + "\"", position); }

		public static void BeginGroup(Rect position)
		{
			groups.Push(offset);
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void EndGroup() { offset = groups.Pop(); }

		static void Record(string what, Rect position)
		{
			position.x += offset.x;
			position.y += offset.y;
			float angle = (float)(Math.Atan2(matrix[1, 0], matrix[0, 0]) * Mathf.Rad2Deg);
			Engine.draws.Add(new Draw { what = what, rect = position, angle = angle });
		}
	}

	public static class GUIUtility
	{
		// Turns what is drawn next by angle degrees about the pivot point.
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			double half = angle * Mathf.Deg2Rad / 2;
			var turn = new Quaternion(0, 0, (float)Math.Sin(half), (float)Math.Cos(half));
			GUI.matrix = Matrix4x4.TRS(pivotPoint, turn, Vector3.one) * Matrix4x4.TRS(-(Vector3)pivotPoint, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}
}
