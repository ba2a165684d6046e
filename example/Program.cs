/*
 * Command-line driver: Build wires a scene manager and a FollowTarget onto bare game objects. Main
 * then reads standard input line by line. An integer steps that many 0.1-second frames and prints
 * the cursor, markers and feedback after each frame, while other lines toggle the pop-up, move the
 * camera or invoke a FollowTarget method.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace CTSIB
{
	public static class Program
	{
		public static FollowTarget Build(float amplitude, float duration, FollowTarget.Orientation orientation)
		{
			// Awake runs inside AddComponent, so SceneManager.instance is set before the
			// FollowTarget exists, and before amplitude and duration are assigned.
			SceneManager manager = new GameObject("scene manager").AddComponent<SceneManager>();
			manager.amplitude = amplitude;
			manager.duration = duration;
			manager.feedBackTargetHorizontal = new GameObject("horizontal").AddComponent<Slider>();
			manager.feedBackTargetVertical = new GameObject("vertical").AddComponent<Slider>();
			manager.popUp_Notation = new GameObject("notation");
			manager.popUp_Notation.SetActive(false);
			FollowTarget target = new GameObject("follow target").AddComponent<FollowTarget>();
			target.orientation = orientation;
			target.camera = new GameObject("camera").transform;
			target.left = new GameObject("left").transform;
			target.right = new GameObject("right").transform;
			target.cursor = new GameObject("cursor").transform;
			target.audioSourceContainer = new GameObject("audio sources").transform;
			target.audioSourceLeft = new GameObject("left cue").AddComponent<AudioSource>();
			target.audioSourceRight = new GameObject("right cue").AddComponent<AudioSource>();
			return target;
		}

		public static void Main(string[] args)
		{
			// Lets float.Parse read "0.5" and lets F2 print a dot whatever the machine's locale.
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			// Needs amplitude and duration as the first two arguments; a third argument must match
			// an Orientation name exactly, case included.
			FollowTarget target = Build(float.Parse(args[0]), float.Parse(args[1]), Enum.Parse<FollowTarget.Orientation>(args.Length > 2 ? args[2] : "HORIZONTAL"));
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string[] words = line.Split(' ');
				// The whole line must be an integer, and zero or a negative count runs no frames.
				if (int.TryParse(line, out int frames))
				{
					for (int i = 0; i < frames; i++)
					{
						MonoBehaviour.Frame(0.1f, target);
						Console.WriteLine($"cursor {target.cursor.position} {(target.cursor.gameObject.activeSelf ? "shown" : "hidden")} left {target.left.position} right {target.right.position} feedback {SceneManager.instance.feedBackTargetHorizontal.value:F2} {SceneManager.instance.feedBackTargetVertical.value:F2}");
					}
				}
				else if (words[0] == "popup")
				{
					SceneManager.instance.popUp_Notation.SetActive(words[1] == "on");
				}
				else if (words[0] == "camera")
				{
					target.camera.position = new Vector3(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3]));
				}
				else
				{
					// For example, "SetActive false" calls SetActive(false), and "Hide" calls Hide
					// with no arguments.
					typeof(FollowTarget).GetMethod(words[0]).Invoke(target, words.Length > 1 ? new object[] { bool.Parse(words[1]) } : null);
				}
			}
		}
	}
}
