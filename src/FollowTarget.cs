/*
 * Sweeps a cursor back and forth between two markers placed around the camera's starting position,
 * and plays an audio cue each time the sweep changes direction. Show records the camera position
 * and places the markers at minus and plus half of SceneManager's amplitude. Update then advances
 * a shared timer and turns it into a cursor angle through ToTheRight and GetDelta. Hide stops
 * everything, while HideVisuals hides the markers but keeps the timer, feedback values and sounds
 * running.
 */
using UnityEngine;

namespace CTSIB
{
	public class FollowTarget : MonoBehaviour
	{
		public enum Orientation
		{
			HORIZONTAL,
			VERTICAL
		}

		public Transform camera;

		public Transform left;

		public Transform right;

		public Transform cursor;

		public Transform audioSourceContainer;

		public AudioSource audioSourceRight;

		public AudioSource audioSourceLeft;

		private AudioSource _lastAudioPlayed;

		private bool _active = true;

		private bool _soundOnly;

		private float _time;

		private Vector3 _startCameraPosition;

		private Vector3 _startCameraForward;

		public Orientation orientation;

		private void Start()
		{
		}

		public void SetActive(bool b)
		{
			// While in sound-only mode, requests to show or hide are ignored.
			if (!_soundOnly)
			{
				Debug.Log(b);
				if (b != _active)
				{
					if (b)
					{
						Show();
					}
					else
					{
						Hide();
					}
				}
			}
		}

		private void Update()
		{
			// Rolls the audio container 0° for HORIZONTAL and 90° for VERTICAL, since the enum
			// values are 0 and 1.
			audioSourceContainer.localEulerAngles = Vector3.forward * (int)orientation * 90f;
			if (_active || _soundOnly)
			{
				_time += Time.deltaTime;
			}
			if (_active)
			{
				// With amplitude 60 and delta 0.25, the angle is -30 + 0.25 × 60 = -15°.
				float angle = Mathf.Lerp(-SceneManager.instance.amplitude / 2f, SceneManager.instance.amplitude / 2f, GetDelta());
				cursor.transform.position = _startCameraPosition + _startCameraForward;
				cursor.transform.RotateAround(_startCameraPosition, (orientation == Orientation.HORIZONTAL) ? Vector3.up : Vector3.right, angle);
				cursor.transform.LookAt(_startCameraPosition);
			}
			if (_active || _soundOnly)
			{
				float angle = Mathf.Lerp(-SceneManager.instance.amplitude / 2f, SceneManager.instance.amplitude / 2f, GetDelta());
				SceneManager.instance.feedBackTargetHorizontal.value = angle;
				SceneManager.instance.feedBackTargetVertical.value = 0f - angle;
				// _lastAudioPlayed makes each cue fire once per sweep segment rather than every
				// frame. It is still updated while popUp_Notation is shown, so a muted cue is not
				// replayed later.
				if (ToTheRight() && _lastAudioPlayed != audioSourceLeft)
				{
					_lastAudioPlayed = audioSourceLeft;
					if (!SceneManager.instance.popUp_Notation.activeSelf)
					{
						audioSourceLeft.Play();
					}
				}
				if (!ToTheRight() && _lastAudioPlayed != audioSourceRight)
				{
					_lastAudioPlayed = audioSourceRight;
					if (!SceneManager.instance.popUp_Notation.activeSelf)
					{
						audioSourceRight.Play();
					}
				}
			}
		}

		public void Recenter()
		{
			if (base.gameObject.activeSelf)
			{
				StartCoroutine(_Recenter());
			}
		}

		private System.Collections.IEnumerator _Recenter()
		{
			// Show runs only after two end-of-frame points have passed, and only if still active.
			// It then re-captures the camera position.
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			if (_active)
			{
				Show();
			}
		}

		public void Show()
		{
			if (!_active)
			{
				Debug.Log("Show");
				_active = true;
				_soundOnly = false;
				// Starting at half a duration gives floor(0.5) = 0, so the sweep begins
				// mid-segment at delta 0.5. Presetting the left cue stops it from firing at once.
				_time = SceneManager.instance.GetDuration() / 2f;
				_lastAudioPlayed = audioSourceLeft;
			}
			_startCameraPosition = camera.transform.position;
			_startCameraForward = Vector3.forward;
			left.gameObject.SetActive(true);
			right.gameObject.SetActive(true);
			cursor.gameObject.SetActive(true);
			left.transform.position = _startCameraPosition + _startCameraForward;
			right.transform.position = _startCameraPosition + _startCameraForward;
			left.transform.RotateAround(_startCameraPosition, (orientation == Orientation.HORIZONTAL) ? Vector3.up : Vector3.right, -SceneManager.instance.amplitude / 2f);
			right.transform.RotateAround(_startCameraPosition, (orientation == Orientation.HORIZONTAL) ? Vector3.up : Vector3.right, SceneManager.instance.amplitude / 2f);
			left.transform.LookAt(_startCameraPosition);
			right.transform.LookAt(_startCameraPosition);
			cursor.transform.position = _startCameraPosition + _startCameraForward;
			// Lerp at 0 gives -amplitude/2, so the cursor sits on the left marker until the next
			// Update moves it.
			cursor.transform.RotateAround(_startCameraPosition, (orientation == Orientation.HORIZONTAL) ? Vector3.up : Vector3.right, Mathf.Lerp(-SceneManager.instance.amplitude / 2f, SceneManager.instance.amplitude / 2f, 0f));
			cursor.transform.LookAt(_startCameraPosition);
		}

		public void Hide()
		{
			if (_active)
			{
				Debug.Log("Hide");
				_active = false;
				_soundOnly = false;
				left.gameObject.SetActive(false);
				right.gameObject.SetActive(false);
				cursor.gameObject.SetActive(false);
			}
		}

		public void HideVisuals()
		{
			if (_active)
			{
				Debug.Log("HideVisuals");
				_active = false;
				_soundOnly = true;
				left.gameObject.SetActive(false);
				right.gameObject.SetActive(false);
				cursor.gameObject.SetActive(false);
			}
		}

		private bool ToTheRight()
		{
			// With duration 2 and time 3, floor(1.5) = 1 is odd, so the result is false.
			return Mathf.Floor(_time / SceneManager.instance.GetDuration()) % 2f == 0f;
		}

		private float GetDelta()
		{
			if (ToTheRight())
			{
				// Delta rises from 0 to 1 on even segments and falls back on odd ones, giving a
				// triangle wave.
				return _time / SceneManager.instance.GetDuration() % 1f;
			}
			return 1f - _time / SceneManager.instance.GetDuration() % 1f;
		}
	}
}
