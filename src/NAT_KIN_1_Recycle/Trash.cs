/*
 * Touchable trash item: a tap may play an environment sound and always reports the item through
 * par.OnTrashTouched. While par.hl_active is set, Update pulses hl_mat's _Color alpha as a sine
 * bump lasting em_time seconds, with 1/em_freq seconds between pulses.
 */
using UnityEngine;
using Vuforia;

namespace NAT_KIN_1_Recycle {
    public class Trash : MonoBehaviour {
        public Challenge_NAT_KIN_1_Recycle par;

        public int type;

        public int ri;
        public int index;

        public float em_freq = 2f;
        public float em_time = 0.5f;
        public float em_amount = 0.5f;

        public Color em_color;

        private float emt;
        private float emr;

        public Material hl_mat;

        static private int numAudio;

        private void OnMouseDown() {
			// numAudio is static, so all items share the count; clicks 1 and 2 play, then odd
			// clicks are silent, as the reset to 0 is followed by the increment to 1.
			// Random.Range(0,2) picks index 0 or 1.
			if (numAudio == 2) {
				numAudio = 0;
			} else {
                par.compSound.PlaySound("Companion/NAT_KIN_1_Recycle/", par.soundsProEnvironment[UnityEngine.Random.Range(0,2)]);
            }
            numAudio++;

            par.OnTrashTouched(this);
        }

        private void Start() {
            hl_mat.renderQueue = 3299;
        }

        private void Update() {
            if (emr > 0) {
                emr -= Time.deltaTime;
                if (emr < 0) {
                    emr = 0;
                }
                float col = Mathf.Sin(emr / em_time * Mathf.PI) * em_amount;
                hl_mat.SetColor("_Color", new Color(em_color.r, em_color.g, em_color.b, em_color.a * col));

                if (emr == 0) {
                    emt = 1/em_freq;
                }

            } else {
                if (!par.hl_active) {
                    return;
                }
                emt -= Time.deltaTime;
                if (emt <= 0) {
                    emr = em_time;
                }
            }
        }
    }
}
