/*
 * Spawns papers in an endless chain: Run waits one to four seconds, then ContinueOver moves the
 * spawner and starts Generator, which makes one paper, waits three to five seconds and calls
 * ContinueOver again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cover_TLN1_PaperGenerator : MonoBehaviour {

    public GameObject prefabPaper;
    public AudioSource audio;
    public AudioSource audioEffect;
    public AudioClip clipWrong;
    public AudioClip clipCorrect;
    private Vector3 originalPos;

    List<string> vocals = new List<string> { "a", "e", "i", "o", "u" };
    List<string> numbersWrong = new List<string> { "1", "2", "3", "4", "5" };
    List<string> type = new List<string> { "lower", "number" };
    int timeNumber = 0;
    int timeRunning = 0;
    IEnumerator coroutine;

    // Use this for initialization
    void Start () {
        originalPos = this.transform.position;
        StartCoroutine(Run());

        // timeNumber is 0 to 3, because Random.Range with ints excludes the upper bound; Run's
        // initial wait means it is set before the first paper.
        timeNumber = Random.Range(0, 4);

    }

    private void ChangePosition()
    {
        this.transform.position = originalPos;
        // Offsets of 1 to 4 units on x and z are taken from originalPos each time, so the spawner
        // never drifts.
        this.transform.position = new Vector3(this.transform.position.x + Random.Range(1, 5), this.transform.position.y, this.transform.position.z + Random.Range(1, 5));
    }

    void ContinueOver()
    {
        ChangePosition();
        coroutine = Generator();
        StartCoroutine(coroutine);
    }

    IEnumerator Run()
    {
        yield return new WaitForSeconds(Random.Range(1, 5));
        ContinueOver();
    }

    IEnumerator Generator()
    {

        GameObject prefabG = Instantiate(prefabPaper);
        Cover_TLN1_Paper script = prefabG.GetComponent<Cover_TLN1_Paper>();

        if(timeRunning == 5) {
            timeRunning = 0;
        }
       
        // timeRunning cycles 0 to 4, and the paper in slot timeNumber shows a digit: with
        // timeNumber 2, slots 0 and 1 are vowels, slot 2 a digit 1 to 5, and slots 3 and 4 vowels.
        if(timeNumber == timeRunning)
            script.SetTextureNumber(numbersWrong[Random.Range(0, numbersWrong.Count)], type[1]);
        else
            script.SetTextureLetter(vocals[Random.Range(0, vocals.Count)], type[0]);

        script.generator = this;
     
        prefabG.transform.localPosition = this.transform.position;
        prefabG.transform.localScale = new Vector3(0f, 0f, 0f);
        prefabG.transform.eulerAngles = new Vector3(Random.Range(30, 180), Random.Range(30, 180), 0f);

        yield return new WaitForSeconds(Random.Range(3, 6));

        timeRunning++;
        ContinueOver();
    }

    
}
