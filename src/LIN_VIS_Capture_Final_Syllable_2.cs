/*
 * Adds a countdown and a battery bar to the base syllable-capture challenge. Start sets the base
 * class's options before base.Start and loads clips afterwards. Each level is given a target
 * vowel, and words ending in it are moved to the front. If the 120-second timer runs out, Reset
 * darkens the screen and restarts the same level.
 */
using NorriRex;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LIN_VIS_Capture_Final_Syllable_2 : LIN_VIS_Capture_Final_Syllable_1.LIN_VIS_Capture_Final_Syllable_1 {

    string[] vowels = { "a", "e", "i", "o", "u" };

    public Text timerText;
    public Transform bateryBar;
    public AudioSource ticTacSound;
    public AudioSource shutdownSound;
    float lv = 0;
    float time;
    public Color darkColor;
    public Image darkImage;
    int lt;

    protected override void InitLevelBar() {
        // Each level counts as a single step on the level bar.
        ChallengeController.instance.leverBar.SetLevelInfo(levels.MapArray((element, index) => new Level(index + 1, 1)));
    }

    protected override void Start() {
        // These options must be set before base.Start so the base setup uses them.
        rejectEquals = false;
        acSlug = "UAC_RCSFP2";
        playIncorrectInstruction = false;
        playLetterAfterIncorrectInstruction = true;
        MathUtils.Shuffle(vowels);
        challengeSlug = "LIN_VIS_Capture_Final_Syllable_2";
        instructionName = "companion_capture_syllabes_2_level_intro";

        base.Start();

        // These lookups follow base.Start because they use the soundsVfs and vfs it sets up.
        i_incorrect = soundsVfs.Get<AudioClip>("companion_capture_syllabes_wrong_2");

        ticTacSound.clip = vfs.Get<AudioClip>("Sounds/tic_tac_clock");
        shutdownSound.clip = vfs.Get<AudioClip>("Sounds/shutdown");
    }

    protected override void NewLevel() {
        darkImage.gameObject.SetActive(false);
        time = 120;
        lv = 0;
        bateryBar.localScale = new Vector3(1, lv, 1);

        // The shuffled vowels are indexed by level, so each level targets a different vowel.
        var something = vowels[levelIndex];

        Debug.Log($"using vow: {something}");

        // For each of the first three positions, a later object matching the vowel is swapped in
        // when the current one does not match, so up to three matching objects come first.
        for (int i = 0; i < 3; i++) {
            if (objectMatchings[objectsToUse[i]] != something)
                for (int j = i + 1; j < objectsToUse.Length; j++) {
                    if (objectMatchings[objectsToUse[j]] == something) {
                        var t = objectsToUse[j];
                        objectsToUse[j] = objectsToUse[i];
                        objectsToUse[i] = t;
                        break;
                    }
                }
            Debug.Log($"<o> o{i}: {objectMatchings[objectsToUse[i]]}");
        }

        objectIndex = 0;
        base.NewLevel();
    }

    /// <summary>
    /// levelIndex does not change here, so NewLevel restarts the same level with a full timer.
    /// </summary>
    IEnumerator Reset() {
        ticTacSound.Stop();
        canShoot = false;

        foreach (var b in addedObjects) {
            StartCoroutine(b.Eliminate());
        }

        darkImage.gameObject.SetActive(true);
        shutdownSound.Play();

        var t = 0f;
        while (t < 1) {
            // Fades the dark overlay in over about one second, and the second loop fades it out
            // twice as fast.
            darkImage.color = new Color(darkColor.r, darkColor.g, darkColor.b, darkColor.a * t);
            yield return null;
            t += Time.deltaTime;
        }

        wrongAudio.Play();
        yield return new WaitForSeconds(1f);

        t = 0;
        while (t < 1) {
            darkImage.color = new Color(darkColor.r, darkColor.g, darkColor.b, darkColor.a * (1 - t));
            yield return null;
            t += Time.deltaTime * 2;
        }

        yield return new WaitForSeconds(0.5f);
        NewLevel();
    }

    protected override void OptionCompleted(bool levelCompleted) {
        // Each option fills 1/optionsPerLevel of the battery, e.g. thirds when there are three.
        lv += 1f / optionsPerLevel;
        bateryBar.localScale = new Vector3(1, lv, 1);
        if (levelCompleted) {
            ChallengeController.instance.leverBar.IncreaseLevelBar();
        }
    }

    protected override void Update() {
        base.Update();
        if (canShoot) {
            timerText.text = $"{(int)time}";

            time -= Time.deltaTime;
            if (time < 0) {
                // Reset turns off canShoot before its first yield, so this starts only once.
                StartCoroutine(Reset());
            }
            else if (time < 10 && (int)time != lt) {
                ticTacSound.Play();
                lt = (int)time;
            }
        }
    }
}
