/*
 * Plays soundClip whenever CollisionDetector.mixingCellsSuccess is found set in Update, then
 * clears that shared flag so each success gives one sound.
 */
using UnityEngine;

namespace Cells {
    public class CellsWatcher : MonoBehaviour
    {
        AudioSource source;
        public AudioClip soundClip;

        void Start()
        {
            source = GetComponent<AudioSource>();
            source.clip = soundClip;
        }
        void Update()
        {

            if (CollisionDetector.mixingCellsSuccess) {
            source.PlayOneShot(soundClip);
            CollisionDetector.mixingCellsSuccess = false;
            }
            
            
        }

        
    }
}
