/*
 * Runs a drag-and-drop body parts challenge. A 3D body model is loaded, each part under its
 * body_parts child is paired by name with a UI label slot and joined to it by a line, and each
 * level shows only its listed parts with draggable word tiles. Start builds the asset lookups,
 * layout and pairs, then starts StartGame, which checks the level for a win, advances levels and
 * lays out the next set. Drag tiles report through the static instance to OnDropCorrect or
 * OnDropWrong; a correct drop zooms a second camera onto the part and plays its name, and after
 * the level's last word StartGame runs again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Challenge_LIN_VIS_Body_Parts_1 : Challenge
{
    /// <summary>
    /// Card key passed to SetOptionInCard on every drop; the card calls are skipped if it is empty.
    /// </summary>
    private string UNAME_AC = "UAC_BOPAR1";

    [Header("Challenge_LIN_VIS_Body_Parts_1")]
    public int currentLevel;

    /// <summary>
    /// Set in Awake; BodyPartUi3D and the drag tile and slot components reach colours and callbacks
    /// through it, so one instance is expected in the scene.
    /// </summary>
    public static Challenge_LIN_VIS_Body_Parts_1 instance;

    public static string activitySlug;

    /// <summary>
    /// Correct drops so far in the current level; once it reaches words[currentLevel].Length - 1
    /// the next correct drop ends the level. Reset in ClearGame.
    /// </summary>
    private int count;

    /// <summary>
    /// words[i] holds the part ids for level i, matched against the 3D and UI object names, and is
    /// indexed by currentLevel alongside challengeLevels.
    /// </summary>
    private List<string[]> words = new List<string[]>();

    private NorriRex.Level[] challengeLevels;
    private NorriRex.Level level;

    VFS vfs;
    VFS soundsVfs;

    GameObject body;

    public Canvas dummyCanvas;

    public Transform bodyContainer;
    public Transform bodyPartsUI;
    public Transform optionsContainer;

    public Camera cameraZoom;
    public RectTransform zoomParent;
    public RawImage zoom;

    public Color32 colorDefault;
    public Color32 colorCompleted;

    GridLayoutGroup glgBodyPartsUI;
    GridLayoutGroup glgOptions;
    CanvasGroup cgBodyPartsUI;
    AudioPlayer m_audioPlayer;

    /// <summary>
    /// Built in Start for every 3D part that has a same-named UI slot; a part without a slot gets
    /// no line and no pair.
    /// </summary>
    List<BodyPartUi3D> bodyPartPairs = new List<BodyPartUi3D>();

    float blockSize;

    /// <summary>
    /// Links one 3D body part, its UI slot and the LineRenderer joining them, and switches their
    /// visibility and line colour.
    /// </summary>
    public class BodyPartUi3D
    {
        public string id;
        public Transform transform3D;
        public Transform ui;
        public LineRenderer line;

        public BodyPartUi3D(string i, Transform t, Transform u, LineRenderer l)
        {
            id = i;
            transform3D = t;
            ui = u;
            line = l;
        }

        public void Hide()
        {
            transform3D.gameObject.SetActive(false);
            ui.gameObject.SetActive(false);
        }

        public void Show()
        {
            transform3D.gameObject.SetActive(true);
            ui.gameObject.SetActive(true);
            // Colours come from the challenge singleton, so Show and Complete need instance to be
            // set.
            line.startColor = instance.colorDefault;
            line.endColor = instance.colorDefault;

        }

        public void Complete()
        {
            line.startColor = instance.colorCompleted;
            line.endColor = instance.colorCompleted;
        }
    }

    #region functions List
    void Awake()
    {
        instance = this;

        glgBodyPartsUI = bodyPartsUI.GetComponent<GridLayoutGroup>();
        cgBodyPartsUI  = bodyPartsUI.GetComponent<CanvasGroup>();

        glgOptions = optionsContainer.GetComponent<GridLayoutGroup>();

        bodyContainer.gameObject.SetActive(false);

        m_audioPlayer                       = GetComponent<AudioPlayer>();

        if (m_audioPlayer == null)
        {
            m_audioPlayer                   = gameObject.AddComponent<AudioPlayer>();
        }
    }

    IEnumerator Start()
    {
        activitySlug = "LIN_VIS_Body_Parts_1";
        complexity = TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();

        // With an asset bundle manager present the lookups use bundle-relative paths per language;
        // otherwise they search project asset folders per activity and language.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;

            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Objects/");
            vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/");
            vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/Sounds/");
        }

        GetSizesCanvas(gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        // Three levels; words below needs one entry per level, both indexed by currentLevel.
        challengeLevels = new NorriRex.Level[]{
            new NorriRex.Level(1, 2),
            new NorriRex.Level(2, 2),
            new NorriRex.Level(3, 4),
        };

        words.Add(new string[] { "leg", "foot" });
        words.Add(new string[] { "knee", "elbow" });
        words.Add(new string[] { "wrist", "ankle", "thumb", "chest" });

        // Sizes follow canvas width: for widthCanvas 900, blockSize is 200, slots are 200 by 66.7
        // with spacing 400 by 100, tiles are spaced 25, and the zoom panel is 500 square.
        blockSize = widthCanvas / 4.5f;

        glgBodyPartsUI.cellSize = new Vector2(blockSize, blockSize / 3);
        glgBodyPartsUI.spacing = new Vector2(blockSize*2, blockSize/2);

        glgOptions.cellSize = glgBodyPartsUI.cellSize;
        glgOptions.spacing = Vector2.one * blockSize / 8;

        zoomParent.sizeDelta = Vector2.one * blockSize * 2.5f;
        zoomParent.gameObject.SetActive(false);

        body = CreateExperience("body_boy", vfs, null, true, 0, null);
        body.transform.SetParent(bodyContainer);
        body.transform.localPosition = Vector3.zero;
        body.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);

        // Slots are kept invisible while the grid places them and their positions are read for the
        // lines.
        cgBodyPartsUI.alpha = 0f;

        glgBodyPartsUI.enabled = true;
        yield return new WaitForSeconds(0.1f);
        // The grid is on only long enough to place the slots, then off so their positions stay
        // fixed for the lines and do not reflow when slots are hidden.
        glgBodyPartsUI.enabled = false; //grid layout needs to build

        yield return new WaitForSeconds(0.1f);

        // Nested scan checks every child of body_parts against every UI slot by name; each match
        // sizes the slot, adds a thin line from the part to the slot, and records the pair.
        foreach (Transform bodyPartAllGroup in body.transform)
        {
            if (bodyPartAllGroup.name == "body_parts")
            {
                foreach (Transform bodyPart3D in bodyPartAllGroup)
                {
                    foreach (Transform bodyPartUI in bodyPartsUI)
                    {
                        if (bodyPartUI.name == bodyPart3D.name)
                        {
                            bodyPartUI.GetComponent<LIN_VIS_Body_Parts_BodyPieceUI>().Set(glgBodyPartsUI.cellSize);

                            LineRenderer lr = bodyPart3D.gameObject.AddComponent<LineRenderer>();
                            lr.material = vfs.Get<Material>("line");
                            lr.sortingOrder = 10;

                            lr.startWidth = 0.02f;
                            lr.endWidth = 0.02f;

                            // Both line ends are flattened to z = -1 so the line lies on one
                            // plane.
                            Vector3 pos_raw = new Vector3(bodyPart3D.transform.position.x, bodyPart3D.transform.position.y, -1);
                            Vector3 pos_ui = new Vector3(bodyPartUI.transform.position.x, bodyPartUI.transform.position.y, -1);

                            lr.SetPosition(0, pos_raw);
                            lr.SetPosition(1, pos_ui);

                            bodyPartPairs.Add(new BodyPartUi3D(bodyPartUI.name, bodyPart3D, bodyPartUI, lr));
                        }
                    }
                }
            }
        }

        // Every pair starts hidden; StartGame shows only those in the current level's words.
        foreach (var b in bodyPartPairs)
        {
            b.Hide();
        }

        cgBodyPartsUI.alpha = 1;

        UIViewsController.instance.DisplayRenderTexture(cameraZoom, zoom);

        // sounds[1] loops background music, leaving sounds[0] for part names in PlayBodyPartAudio.
        sounds[1].clip = Resources.Load<AudioClip>("Sounds/Background/Insert-Quarter");
        sounds[1].loop = true;
        sounds[1].Play();

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);
        StartCoroutine(StartGame());
    }

    void ClearGame()
    {
        zoomParent.gameObject.SetActive(false);
        count = 0;

        // Removes the previous level's drag tiles; Destroy acts at the end of the frame, so the
        // loop still sees every child.
        foreach (Transform t in optionsContainer)
        {
            Destroy(t.gameObject);
        }
    }

    IEnumerator StartGame(float startDelay = 0.5f)
    {
        // level is read before any advance, so CheckIfWin asks about the level just played.
        level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay);

        ClearGame();

        if ( level.CheckIfWin() )
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            currentLevel++;

            // After the last level finishChallenge is set and no new tiles are laid out below.
            if ( currentLevel >= challengeLevels.Length )
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }

            ChallengeController.instance.HideUICanvas();

            SetCameraElements3DInLevelCompleted(currentLevel, dummyCanvas);

            yield return new WaitForSeconds(timeShowLevelCompleted);

            FinishLevelCompleted(dummyCanvas, currentLevel);
        }

        // If CheckIfWin was false, the same level's words are laid out again.
        if (!ChallengeController.instance.finishChallenge)
        {
            ChallengeController.instance.ShowUICanvas();
            glgOptions.enabled = true;

            // One tile and one shown part per word that has a pair; a word with no pair gets
            // neither.
            foreach (var w in  words[currentLevel])
            {
                foreach ( var part in bodyPartPairs )
                {
                    if ( part.id == w )
                    {
                        part.Show();

                        GameObject bpdGo = Instantiate(vfs.Get<GameObject>("bodyPartDrag"), optionsContainer);
                        bpdGo.GetComponent<LIN_VIS_Body_Parts_BodyPieceDrag>().Set(w, blockSize);
                    }
                }
            }

            bodyContainer.gameObject.SetActive(true);

            yield return new WaitForSeconds(0.1f);
            // As with the slots, the grid only places the tiles once, so tiles that are hidden
            // after a correct drop do not make the others shift.
            glgOptions.enabled = false;
            
            UIViewsController.instance.companionMsg.ShowMessageByID("companion_drag_body_parts", soundsVfs, false);
        }
    } 

    public void OnDropCorrect(string id)
    {
        // StopAllCoroutines ends any earlier drop sequence still waiting, so only the latest
        // drop's zoom and timing run.
        StopAllCoroutines();
        StartCoroutine(OnDropCorrectCR(id));
    }

    IEnumerator OnDropCorrectCR(string id)
    {
        foreach (var part in bodyPartPairs)
        {
            if (id == part.id)
            {
                Vector3 zoomPos = part.transform3D.position;

                // The chest camera sits at z -0.4 and other parts at -0.2, each then turned to
                // look at the part.
                if (id == "chest")
                {
                    zoomPos.z = -0.4f;
                }
                else
                {
                    zoomPos.z = -0.2f;
                }

                cameraZoom.transform.position = zoomPos;
                cameraZoom.transform.LookAt(part.transform3D);

                // The zoom panel goes halfway between the world origin and the slot in x and y, at
                // the slot's depth: a slot at (4, 2, 0) puts it at (2, 1, 0).
                Vector3 zoomParentPos = Vector2.Lerp(Vector2.zero, part.ui.transform.position, 0.5f);
                zoomParentPos.z = part.ui.transform.position.z;
                zoomParent.position = zoomParentPos;

                part.Complete();
            }
        }

        Debug.Log("<challenge> OnDropCorrectCR() " + id);

		if (!string.IsNullOrEmpty(UNAME_AC))
		{
			ChallengeController.instance.SetOptionInCard( id.ToLower(), true, UNAME_AC);
		}
        
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        
        // With 4 words count runs 0, 1, 2: the first three drops take this branch and the fourth
        // ends the level.
        if (count < words[currentLevel].Length - 1) //NOT LAST
        {
            //play sound
            aEnv.PlayOneShot( GetAudioClip("Touch/card_success"));
            count++;

            yield return new WaitForSeconds(0.5f);

            zoomParent.gameObject.SetActive(true);

            PlayBodyPartAudio(id);

            yield return new WaitForSeconds(2f);

            zoomParent.gameObject.SetActive(false);
        }
        else//turn
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            //success + felicitacion
            m_audioPlayer.PlaySequence (aEnv, new AudioClip[] {
                GetAudioClip("Touch/card_success"),
                ChallengeController.instance.GetAudioClipRandomCongratulation()
            }, 0.1f );

            yield return new WaitForSeconds(0.5f);

            zoomParent.gameObject.SetActive(true);

            PlayBodyPartAudio(id);

            yield return new WaitForSeconds(2f);

            zoomParent.gameObject.SetActive(false);

            // The 2 s delay lets the congratulation play before ClearGame and the next layout.
            StartCoroutine(StartGame(2f));
        }
    }

    public void OnDropWrong(string id)
    {
        Debug.Log("<challenge> OnDropCorrectCR() " + id);

		if (!string.IsNullOrEmpty(UNAME_AC))
		{
			ChallengeController.instance.SetOptionInCard( id.ToLower(), false, UNAME_AC );
		}
        
        //play sound
        aEnv.PlayOneShot(GetAudioClip("Touch/card_wrong"));
    }

    public void PlayBodyPartAudio(string id)
    {
        // The chest clip is looked up as chest_body; other ids are used as they are.
        if (id == "chest")
            id += "_body";

        sounds[0].Stop();
        sounds[0].PlayOneShot(soundsVfs.Get<AudioClip>(id));
    }
    #endregion
}
