/*
 * Drives a challenge's on-screen feedback: it sets a word's text, sets the integer "status"
 * parameter on the target animator, and shows a check or cross mark that tracks a 3D transform.
 * ShowMark stores the transform, and LateUpdate re-projects it every frame until HideMark clears
 * it. Start must first cache the parent canvas's RectTransform, or FixTarget returns without
 * moving the mark.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LIN_VIS_Capture_Final_Syllable_1 {
	public class CanvasElements : MonoBehaviour {
		public const int IDLE = 1;
		public const int THINKING = 1;
		public const int RIGHT = 2;
		public const int WRONG = 3;

		public Animator targetAnimator;

		public InteractiveElement syllableTouch;

		public Transform checkMark;
		public Transform wrongMark;
		public Transform markContainer;

		public Text text;
		public void SetWord(string word) {
			text.text = word;
		}

		Transform currentCheckmarkTarget;

		public void ShowMark(Transform location, bool correct) {
			currentCheckmarkTarget = location;
			if (correct)
				checkMark.gameObject.SetActive(true);
			else {
				wrongMark.gameObject.SetActive(true);
			}

			FixTarget();
		}

		Canvas canvas;
		RectTransform canvasRT;
		void FixTarget() {
			if (Camera.main == null) return;
			if (currentCheckmarkTarget == null) return;

			if (canvasRT == null) return;
			if (markContainer == null) return;

			// Subtracting 0.5 moves the origin to the screen centre. For example, viewport (0.75,
			// 0.5) becomes (0.25, 0). On an 800-wide canvas that gives x = 200 in canvas-local
			// units, which is then converted to world space for the container.
			var pos_on_viewport = (Vector2)(Camera.main.WorldToViewportPoint(currentCheckmarkTarget.position) - Vector3.one * 0.5f);
			var pos_on_canvas = new Vector2(pos_on_viewport.x * canvasRT.sizeDelta.x, pos_on_viewport.y * canvasRT.sizeDelta.y);
			markContainer.position = canvasRT.localToWorldMatrix.MultiplyPoint(pos_on_canvas);
		}
		public void HideMark() {
			wrongMark.gameObject.SetActive(false);
			checkMark.gameObject.SetActive(false);
			currentCheckmarkTarget = null;
		}

		public void SetTargetState(int state) {
			targetAnimator.SetInteger("status", state);
		}

		private void Start() {
			canvas = GetComponentInParent<Canvas>();
			canvasRT = canvas.GetComponent<RectTransform>();
		}

		private void LateUpdate() {
			if (currentCheckmarkTarget) {
				FixTarget();
			}
		}
	}
}
