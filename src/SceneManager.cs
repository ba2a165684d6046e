/*
 * Holds session settings, feedback sliders and the notation pop-up, reachable through a static
 * instance that each new component claims in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CTSIB
{
	public class SceneManager : MonoBehaviour
	{
		public static SceneManager instance;

		public float amplitude;

		public float duration;

		public Slider feedBackTargetHorizontal;

		public Slider feedBackTargetVertical;

		public GameObject popUp_Notation;

		private void Awake()
		{
			instance = this;
		}

		public float GetDuration()
		{
			return duration;
		}
	}
}
