/*
 * Lays out one road segment per word along the local x axis and animates a car across them. The
 * car reports each word as it arrives, then the goal after the last word, then the end after a
 * pause. StartPlay keeps the running coroutine in playCR so StopPlay can halt it and return the
 * car to the origin. Build has to run before any play, because Play walks rwords.
 */
using System.Collections;
using UnityEngine;
using System;
using UnityEngine.UI;

namespace SoundPlayback
{
    public class WordRoad : MonoBehaviour
    {
        public float roadSeparation = 3.5f;
        public GameObject carObject;
        RoadWord[] rwords;
        public Camera camera;
        public RoadWord middleRoadPrefab;
        public GameObject endRoad;

        public float speed = 1;

        public void Build(string[] words)
        {
            // Segments from an earlier Build are destroyed here before the new ones are added.
            if (rwords != null)
                foreach (var old in rwords)
                    if (old != null) Destroy(old.gameObject);
            rwords = new RoadWord[words.Length];
            for (int i = 0; i < words.Length; i++)
            {
                var rw = Instantiate(middleRoadPrefab, transform);
                rwords[i] = rw;
                rw.text.text = words[i];
                // Word i sits at (i + 1) * roadSeparation: with 3.5 and three words the segments
                // are at 3.5, 7 and 10.5, and endRoad is also placed at 10.5.
                rw.transform.localPosition = new Vector3((i + 1) * roadSeparation, 0, 0);
            }
            endRoad.transform.localPosition = new Vector3(words.Length * roadSeparation, 0, 0);
        }

        IEnumerator Play(System.Action<int> onWord, System.Action onEnd, System.Action onGoal)
        {
            carObject.transform.localPosition = Vector3.zero;
            carObject.GetComponent<AudioSource>().Play();
            int i = 0;
            while (i < rwords.Length)
            {
                float t = 0;
                while (t < 1)
                {
                    carObject.transform.localPosition = new Vector3((i + Mathf.Min(1, t)) * roadSeparation, 0, 0);
                    yield return null;
                    // Each segment takes 1 / speed seconds, and the Min clamp keeps the car from
                    // overshooting its segment before onWord(i) fires.
                    t += Time.deltaTime * speed;
                }
                onWord?.Invoke(i);
                i++;
            }
            onGoal?.Invoke();
            carObject.GetComponent<AudioSource>().Stop();
            // The pause after the goal lasts speed seconds.
            yield return new WaitForSeconds(speed);
            carObject.transform.localPosition = Vector3.zero;
            // Cleared before onEnd runs, so a StopPlay reached from inside onEnd finds nothing to
            // stop.
            playCR = null;
            onEnd?.Invoke();
        }

        public void StopPlay()
        {
            if (playCR != null)
            {
                StopCoroutine(playCR);
                playCR = null;
                carObject.transform.localPosition = Vector3.zero;
                carObject.GetComponent<AudioSource>().Stop();
            }
        }

        Coroutine playCR;
        public Coroutine StartPlay(System.Action<int> onWord = null, System.Action onEnd = null, System.Action onGoal = null)
        {
            return playCR = StartCoroutine(Play(onWord, onEnd, onGoal));
        }

        void Start()
        {

        }

        private void Update()
        {

        }
    }
}
