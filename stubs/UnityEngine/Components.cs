// Stand-in for the Unity engine: the orthographic camera, box colliders and the raycast, renderers,
// materials, textures, sounds, GUIText and the immediate-mode GUI. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		/// <summary>
		/// This stub returns the first enabled camera on an active object, whatever its tag; Unity
		/// returns the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (Component tComponent in Engine.mComponents)
					if (tComponent is Camera tCamera && tCamera.enabled && tCamera.gameObject.activeInHierarchy) return tCamera;
				return null;
			}
		}

		Rect PixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }

		float HalfWidth { get { return orthographicSize * PixelRect.width / PixelRect.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect tPixels = PixelRect;
			Vector3 tCamera = transform.position;
			return new Vector3(tCamera.x + ((position.x - tPixels.x) / tPixels.width * 2 - 1) * HalfWidth,
				tCamera.y + ((position.y - tPixels.y) / tPixels.height * 2 - 1) * orthographicSize,
				tCamera.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Rect tPixels = PixelRect;
			Vector3 tCamera = transform.position;
			return new Vector3(tPixels.x + ((position.x - tCamera.x) / HalfWidth + 1) / 2 * tPixels.width,
				tPixels.y + ((position.y - tCamera.y) / orthographicSize + 1) / 2 * tPixels.height,
				position.z - tCamera.z);
		}

		/// <summary>
		/// This stub always gives an orthographic ray along world +z and ignores rotation; Unity's
		/// ray follows the camera's projection, which is perspective unless set otherwise.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), new Vector3(0, 0, 1));
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;

		public Transform transform { get { return collider.transform; } }
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		/// <summary>The nearest active BoxCollider (size times localScale, around the object) that
		/// the ray meets in front of its origin.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			// This stub tests only BoxColliders, unrotated and centred on their object. A ray
			// starting inside a box hits it at distance 0, whereas Unity ignores colliders that
			// the ray starts inside.
			hitInfo = default(RaycastHit);
			float tNearest = float.MaxValue;
			foreach (Component tComponent in Engine.mComponents)
			{
				if (!(tComponent is BoxCollider tBox) || !tBox.gameObject.activeInHierarchy) continue;
				Vector3 tCentre = tBox.transform.position;
				Vector3 tScale = tBox.transform.localScale;
				Vector3 tHalf = new Vector3(Math.Abs(tBox.size.x * tScale.x), Math.Abs(tBox.size.y * tScale.y), Math.Abs(tBox.size.z * tScale.z)) * 0.5f;
				float tEnter = 0, tExit = float.MaxValue;
				if (!Slab(ray.origin.x, ray.direction.x, tCentre.x, tHalf.x, ref tEnter, ref tExit)
					|| !Slab(ray.origin.y, ray.direction.y, tCentre.y, tHalf.y, ref tEnter, ref tExit)
					|| !Slab(ray.origin.z, ray.direction.z, tCentre.z, tHalf.z, ref tEnter, ref tExit)
					|| tEnter >= tNearest) continue;
				tNearest = tEnter;
				hitInfo = new RaycastHit { point = ray.origin + ray.direction * tEnter, collider = tBox };
			}
			return hitInfo.collider != null;
		}

		static bool Slab(float origin, float direction, float centre, float half, ref float enter, ref float exit)
		{
			if (direction == 0) return Math.Abs(origin - centre) <= half;
			float t1 = (centre - half - origin) / direction, t2 = (centre + half - origin) / direction;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));
			return enter <= exit;
		}
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Texture mainTexture;

		public Material() { }

		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
	}

	public class Renderer : Component
	{
		Material mShared;
		bool mOwnCopy;

		/// <summary>Reading it first gives the renderer its own copy of the material.</summary>
		public Material material
		{
			get
			{
				if (!mOwnCopy && mShared != null) { mShared = new Material(mShared); mOwnCopy = true; }
				return mShared;
			}
			set { mShared = value; mOwnCopy = false; }
		}

		public Material sharedMaterial { get { return mShared; } set { mShared = value; mOwnCopy = false; } }
	}

	/// <summary>A line between two points.</summary>
	public class LineRenderer : Renderer
	{
		readonly Vector3[] mPositions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) { mPositions[index] = position; }

		public Vector3 GetPosition(int index) { return mPositions[index]; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;

		public bool isPlaying { get; private set; }

		/// <summary>
		/// This stub only sets the flag: no sound plays, and isPlaying stays true until Stop, while
		/// Unity clears it when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
		public Material material = new Material();
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>Each frame's buttons and textures are recorded in Engine.LastFrame. A button is
	/// true in the frame where a click's press and release both fall inside it, for the first
	/// button drawn there.</summary>
	public static class GUI
	{
		static readonly Stack<(Vector2, Rect)> mGroups = new Stack<(Vector2, Rect)>();
		static Vector2 mOffset;
		static Rect mClip;
		static Vector2 mPress, mRelease;
		static bool mClick;

		static Vector2 Pointer { get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); } }

		internal static void BeginFrame(bool pressed, bool released)
		{
			mGroups.Clear();
			mOffset = new Vector2(0, 0);
			mClip = new Rect(0, 0, Screen.width, Screen.height);
			if (pressed) mPress = Pointer;
			mRelease = Pointer;
			mClick = released;
		}

		static Rect Place(Rect rect) { return new Rect(rect.x + mOffset.x, rect.y + mOffset.y, rect.width, rect.height); }

		static bool Visible(Rect rect)
		{
			return rect.x < mClip.xMax && rect.xMax > mClip.x && rect.y < mClip.yMax && rect.yMax > mClip.y;
		}

		static void Record(string kind, string name, string background, string text, Rect rect)
		{
			if (Visible(rect)) Engine.mDrawing.Add(new Engine.Drawn { Kind = kind, Name = name, Background = background, Text = text, Rect = rect });
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect tRect = Place(position);
			Record("button", style.name, style.normal.background == null ? null : style.normal.background.name, text, tRect);
			if (!mClick || !tRect.Contains(mPress) || !tRect.Contains(mRelease) || !mClip.Contains(mPress) || !mClip.Contains(mRelease)) return false;
			mClick = false;
			return true;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("texture", image.name, null, null, Place(position));
		}

		public static void BeginGroup(Rect position)
		{
			mGroups.Push((mOffset, mClip));
			Rect tRect = Place(position);
			mOffset = new Vector2(tRect.x, tRect.y);
			float tX = Math.Max(tRect.x, mClip.x), tY = Math.Max(tRect.y, mClip.y);
			mClip = new Rect(tX, tY, Math.Max(0, Math.Min(tRect.xMax, mClip.xMax) - tX), Math.Max(0, Math.Min(tRect.yMax, mClip.yMax) - tY));
		}

		public static void EndGroup()
		{
			(mOffset, mClip) = mGroups.Pop();
		}
	}
}
