// Stand-in for the Unity engine: Input (mouse and keys set by the start) and the 2D box collider behind the OnMouse* messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319
	}
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public static class Input
	{
		static bool s_held, s_down, s_up;
		static Vector3 s_mouse;
		static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>(), s_keysUp = new HashSet<KeyCode>();
		static BoxCollider2D s_pressed, s_over;

		public static Vector3 mousePosition { get { return s_mouse; } }
		public static bool simulateMouseWithTouches { get; set; } = true;
		public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.Portrait;
		public static bool GetMouseButton(int button) { return button == 0 && (s_held || s_down); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_up; }
		public static bool GetKeyDown(KeyCode key) { return s_keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_keysUp.Contains(key); }

		internal static void SetMouse(Vector3 p, bool down)
		{
			s_mouse = p;
			if (down && !s_held) s_down = true;
			if (!down && s_held) s_up = true;
			s_held = down;
		}
		internal static void Press(KeyCode key) { s_keysDown.Add(key); }
		internal static void Clear() { s_held = s_down = s_up = false; s_mouse = Vector3.zero; s_keysDown.Clear(); s_keysUp.Clear(); s_pressed = s_over = null; }
		// A pressed key is down for one frame and up the frame after.
		internal static void EndFrame()
		{
			s_down = s_up = false;
			s_keysUp.Clear(); s_keysUp.UnionWith(s_keysDown); s_keysDown.Clear();
		}

		// The OnMouse* messages go to the front-most enabled collider under the mouse, as the main camera sees it. A camera
		// sees only what is in front of it: a collider behind an active camera (the level map's, moved past it) is skipped.
		internal static void MouseMessages()
		{
			Camera cam = Camera.main;
			BoxCollider2D hit = null;
			if (cam != null)
			{
				Vector2 w = cam.ScreenToWorldPoint(s_mouse);
				Camera[] cameras = Object.FindObjectsOfType<Camera>().Where(k => k.enabled).ToArray();
				hit = Object.FindObjectsOfType<BoxCollider2D>().Where(c => c.enabled && c.OverlapPoint(w) && cameras.All(k => k.transform.InverseTransformPoint(c.transform.position).z >= 0))
					.OrderBy(c => c.transform.position.z).FirstOrDefault();
			}
			if (s_over != hit)
			{
				if (s_over != null) s_over.gameObject.SendMessage("OnMouseExit", null, SendMessageOptions.DontRequireReceiver);
				s_over = hit;
			}
			if (s_down && hit != null) { s_pressed = hit; hit.gameObject.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver); }
			if (s_up && s_pressed != null)
			{
				BoxCollider2D p = s_pressed;
				s_pressed = null;
				p.gameObject.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public class BoxCollider2D : Behaviour
	{
		public Vector2 offset { get; set; }
		public Vector2 size { get; set; } = Vector2.one;
		// As in 2D physics, the collider's depth plays no part: the point is taken at the collider's own z.
		public bool OverlapPoint(Vector2 point)
		{
			Vector3 l = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
			return Mathf.Abs(l.x - offset.x) <= size.x / 2 && Mathf.Abs(l.y - offset.y) <= size.y / 2;
		}
	}
}
