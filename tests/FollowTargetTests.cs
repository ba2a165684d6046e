/*
 * xUnit tests that build a FollowTarget through Program.Build with amplitude 60 and duration 1,
 * capture console output, step 0.1-second frames and compare the results with fixed strings. Each
 * test gets a new class instance and so a fresh StringWriter. SceneManager.instance is static,
 * though, and every Build replaces it.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace CTSIB
{
	public class FollowTargetTests
	{
		private readonly StringWriter _output = new StringWriter();

		/// <summary>
		/// Calling Hide then Show puts every test at the point just after Show; the orientation
		/// defaults to the enum's zero member.
		/// </summary>
		private FollowTarget Start(FollowTarget.Orientation orientation = default)
		{
			// Redirected so that the Play lines written by the stub AudioSource can be counted.
			Console.SetOut(_output);
			FollowTarget target = Program.Build(60f, 1f, orientation);
			target.Hide();
			target.Show();
			return target;
		}

		// Cursor shown, feedback, right and left cues, right marker
		private string Run(FollowTarget target, int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				MonoBehaviour.Frame(0.1f, target);
			}
			string output = _output.ToString();
			// Counts are cumulative since Start because Split yields one more piece than there are
			// matches, so one "Play right" gives 2 pieces and a count of 1.
			return $"{target.cursor.gameObject.activeSelf} {SceneManager.instance.feedBackTargetHorizontal.value:0} {output.Split("Play right").Length - 1} {output.Split("Play left").Length - 1} {target.right.position}";
		}

		[Fact]
		public void Show()
		{
			FollowTarget target = Start();
			// 0.50 and 0.87 are the sine and cosine of 30 degrees, so the markers sit at forward
			// turned either way about the up axis.
			Assert.Equal("True 0 0 0 (0.50, 0.00, 0.87)", Run(target, 0));
			Assert.Equal("(-0.50, 0.00, 0.87) (-0.50, 0.00, -0.87)", $"{target.left.position} {target.right.forward}");
		}

		[Fact]
		public void Vertical()
		{
			FollowTarget target = Start(FollowTarget.Orientation.VERTICAL);
			Run(target, 1);
			Assert.Equal("(0.00, -0.10, 0.99) (0.00, -0.50, 0.87) (0.00, 0.00, 90.00)", $"{target.cursor.position} {target.right.position} {target.audioSourceContainer.localEulerAngles}");
		}

		[Fact]
		public void SweepAndFeedback()
		{
			FollowTarget target = Start();
			Run(target, 1);
			Assert.Equal("(0.10, 0.00, 0.99) -6", $"{target.cursor.position} {SceneManager.instance.feedBackTargetVertical.value:0}");
			Assert.Equal("True 18 1 0 (0.50, 0.00, 0.87)", Run(target, 6));
		}

		[Fact]
		public void Cues()
		{
			FollowTarget target = Start();
			Assert.Equal("True -18 1 1 (0.50, 0.00, 0.87)", Run(target, 17));
			SceneManager.instance.popUp_Notation.SetActive(true);
			Run(target, 10);
			SceneManager.instance.popUp_Notation.SetActive(false);
			Assert.Equal("True 6 1 1 (0.50, 0.00, 0.87)", Run(target, 2));
		}

		[Fact]
		public void HideAndSetActive()
		{
			FollowTarget target = Start();
			Run(target, 1);
			target.SetActive(false);
			// The stub skips Update while the object is inactive, and the asserts expect the
			// feedback still at its first-frame value of 6 after ten more frames.
			Assert.Equal("False 6 0 0 (0.50, 0.00, 0.87)", Run(target, 10));
			target.SetActive(true);
			target.camera.position = Vector3.up;
			target.SetActive(true);
			Assert.Equal("True 6 0 0 (0.50, 0.00, 0.87)", Run(target, 0));
		}

		[Fact]
		public void SoundOnly()
		{
			FollowTarget target = Start();
			target.HideVisuals();
			target.SetActive(true);
			Assert.Equal("False 18 1 0 (0.50, 0.00, 0.87)", Run(target, 7));
		}

		[Fact]
		public void Recenter()
		{
			FollowTarget target = Start();
			target.camera.position = Vector3.up;
			target.Recenter();
			Assert.Equal("True 6 0 0 (0.50, 0.00, 0.87)", Run(target, 1));
			// The right marker takes the camera's height of 1 only on the second frame after
			// Recenter.
			Assert.Equal("True 12 0 0 (0.50, 1.00, 0.87)", Run(target, 1));
			target.Hide();
			target.Recenter();
			Assert.Equal("False 12 0 0 (0.50, 1.00, 0.87)", Run(target, 2));
		}
	}
}
