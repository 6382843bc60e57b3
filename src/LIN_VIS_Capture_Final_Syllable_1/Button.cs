using UnityEngine;
using UnityEngine.Events;

namespace LIN_VIS_Capture_Final_Syllable_1 {
	/// <summary>
	/// A 3D button of the gun: a touch on its collider raises onClick, and while the gun shoots it
	/// stays pushed in (flattened to half its height).
	/// </summary>
	public class Button : MonoBehaviour {
		public UnityEvent onClick = new UnityEvent();

		private Vector3 upScale;
		private bool pressed;

		void OnMouseDown() {
			onClick.Invoke();
		}

		public void Press() {
			if (pressed) return;
			pressed = true;
			upScale = transform.localScale;
			transform.localScale = new Vector3(upScale.x, upScale.y * 0.5f, upScale.z);
		}

		public void Unpress() {
			if (!pressed) return;
			pressed = false;
			transform.localScale = upScale;
		}
	}
}
