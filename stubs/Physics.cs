// Stand-in for Unity's input, cameras and physics. Screen and world coordinates are the same; a
// collider is a box of size `size` around its object's world position, and the nearest z wins.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static bool was_pressed;
		static Vector3 last_position;

		/// <summary>
		/// Where the pointer is; the host moves it.
		/// </summary>
		public static Vector3 mousePosition { get; set; }

		/// <summary>
		/// Whether the pointer is pressed; the host sets it.
		/// </summary>
		public static bool button { get; set; }

		public static bool GetMouseButtonDown(int index)
		{
			return index == 0 && button && !was_pressed;
		}

		/// <summary>
		/// "Mouse X" and "Mouse Y" are this frame's pointer move.
		/// </summary>
		public static float GetAxis(string axis)
		{
			if (axis == "Mouse X")
			{
				return mousePosition.x - last_position.x;
			}
			return axis == "Mouse Y" ? mousePosition.y - last_position.y : 0f;
		}

		internal static void EndFrame()
		{
			was_pressed = button;
			last_position = mousePosition;
		}
	}

	public struct Ray
	{
		public Vector3 origin;

		public Ray(Vector3 origin)
		{
			this.origin = origin;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (var obj in EngineLoop.objects)
				{
					if (obj.tag == "MainCamera" && obj.activeInHierarchy && obj.GetComponent<Camera>() != null)
					{
						return obj.GetComponent<Camera>();
					}
				}
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position) { return new Ray(position); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public Vector3 size = Vector3.one;
	}

	public class Collider2D : Behaviour
	{
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float max_distance)
		{
			hit = new RaycastHit { collider = Hit(ray.origin) };
			return hit.collider != null;
		}

		internal static Collider Hit(Vector3 point)
		{
			return Nearest<Collider>(point, collider => collider.enabled, collider => collider.size);
		}

		internal static T Nearest<T>(Vector3 point, System.Func<T, bool> enabled, System.Func<T, Vector3> size) where T : Component
		{
			T nearest = null;
			foreach (var obj in EngineLoop.objects)
			{
				var found = obj.GetComponent<T>();
				if (found == null || !enabled(found) || !obj.activeInHierarchy)
				{
					continue;
				}
				var position = obj.transform.position;
				var box = size(found);
				if (System.Math.Abs(point.x - position.x) <= box.x / 2 && System.Math.Abs(point.y - position.y) <= box.y / 2
					&& (nearest == null || position.z < nearest.transform.position.z))
				{
					nearest = found;
				}
			}
			return nearest;
		}
	}

	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point)
		{
			return Physics.Nearest<Collider2D>(point, collider => collider.enabled, collider => collider.size);
		}
	}
}
