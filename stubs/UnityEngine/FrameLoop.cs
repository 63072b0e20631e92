// Stand-in for the Unity engine (UnityEngine): the frame loop of the player, which the host drives.
// Each frame: Awake, then Start before the first Update; mouse events; Update; LateUpdate.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class FrameLoop
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static GameObject pressed;

		// A new scene.
		public static void Reset()
		{
			objects.Clear();
			behaviours.Clear();
			pressed = null;
			Input.mouseHeld = false;
			Input.keysHeld.Clear();
			Input.EndFrame();
		}

		public static void Frame()
		{
			behaviours.RemoveAll(b => b.destroyed);
			MonoBehaviour[] now = behaviours.ToArray();
			foreach (MonoBehaviour b in now)
			{
				if (!b.awoken && !b.destroyed && b.gameObject.active)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
			}
			foreach (MonoBehaviour b in now)
			{
				if (!b.started && Runs(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			if (Input.GetMouseButtonDown(0))
			{
				pressed = Under(Input.mousePosition);
				if (pressed != null)
					pressed.SendMessage("OnMouseDown");
			}
			if (Input.GetMouseButtonUp(0) && pressed != null)
			{
				pressed.SendMessage("OnMouseUp");
				pressed = null;
			}
			foreach (MonoBehaviour b in now)
			{
				if (b.started && Runs(b))
					Call(b, "Update");
			}
			foreach (MonoBehaviour b in now)
			{
				if (b.started && Runs(b))
					Call(b, "LateUpdate");
			}
			Input.EndFrame();
		}

		// Sends a message to every active object, as Unity does for OnApplicationPause and OnApplicationQuit.
		public static void Broadcast(string methodName, object value = null)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.active)
					go.SendMessage(methodName, value);
			}
		}

		static bool Runs(MonoBehaviour b)
		{
			return b.awoken && !b.destroyed && b.enabled && b.gameObject.active;
		}

		// The topmost enabled GUITexture under the point, else the object of the nearest collider hit.
		static GameObject Under(Vector3 point)
		{
			GUITexture top = null;
			foreach (GameObject go in objects)
			{
				GUITexture t = go.guiTexture;
				if (go.active && t != null && t.enabled && t.screenRect.Contains(point) && (top == null || go.transform.position.z > top.transform.position.z))
					top = t;
			}
			if (top != null)
				return top.gameObject;
			RaycastHit hit;
			if (Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(point), out hit, float.MaxValue))
				return hit.collider.gameObject;
			return null;
		}

		static void Call(MonoBehaviour b, string methodName)
		{
			MethodInfo method = b.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
			if (method != null)
				Call(b, method, null);
		}

		// An exception in a script is logged and the frame goes on, as in Unity.
		internal static void Call(MonoBehaviour b, MethodInfo method, object[] args)
		{
			try
			{
				method.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}
	}
}
