// A plain stand-in for the Unity engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public static Vector3 forward = new Vector3(0f, 0f, 1f);

		public static Vector3 up = new Vector3(0f, 1f, 0f);

		public static Vector3 right = new Vector3(1f, 0f, 0f);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString()
		{
			return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
		}
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}

		public static float Floor(float f)
		{
			return MathF.Floor(f);
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public class GameObject
	{
		public string name;

		public Transform transform;

		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value)
		{
			// Only the flag changes here; unlike Unity, no OnEnable or OnDisable is sent, and
			// running coroutines keep going.
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			component.Send("Awake");
			return component;
		}
	}

	public class Component
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		internal void Send(string message)
		{
			// Only non-public methods are found, so a public Awake or Update is never called,
			// unlike Unity, which calls them whatever their access.
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;

		public Vector3 localEulerAngles;

		public Vector3 forward = Vector3.forward;

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			position = point + Turn(position + point * -1f, axis, angle);
			forward = Turn(forward, axis, angle);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 v = worldPosition + position * -1f;
			forward = v * (1f / MathF.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z));
		}

		private static Vector3 Turn(Vector3 v, Vector3 k, float angle)
		{
			float a = angle * MathF.PI / 180f;
			Vector3 cross = new Vector3(k.y * v.z - k.z * v.y, k.z * v.x - k.x * v.z, k.x * v.y - k.y * v.x);
			return v * MathF.Cos(a) + cross * MathF.Sin(a) + k * ((k.x * v.x + k.y * v.y + k.z * v.z) * (1f - MathF.Cos(a)));
		}
	}

	public class AudioSource : Component
	{
		public void Play()
		{
			// Writes "Play" and the object name instead of playing audio as Unity does.
			Console.WriteLine("Play " + gameObject.name);
		}
	}

	public class MonoBehaviour : Component
	{
		private readonly List<IEnumerator> _routines = new List<IEnumerator>();

		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				_routines.Add(routine);
			}
		}

		public static void Frame(float deltaTime, params MonoBehaviour[] behaviours)
		{
			Time.deltaTime = deltaTime;
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (behaviour.gameObject.activeSelf)
				{
					behaviour.Send("Update");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				// Each routine steps once per frame whatever it yields, whereas Unity honours
				// yield instructions such as WaitForSeconds.
				behaviour._routines.RemoveAll(routine => !routine.MoveNext());
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Slider : MonoBehaviour
	{
		public float value;
	}
}
