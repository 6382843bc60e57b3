/*
 * Runs a timed letter-sorting game: the player picks a starting letter, then places word cards
 * onto category buckets, and a card counts only in the bucket whose category it belongs to when it
 * also starts with that letter. Start builds the word categories, layout sizes and one button per
 * letter for the chosen slug. OnClickButtonStageSelection stores the letter and starts StartGame,
 * which clears the board, advances the level when it is won and otherwise deals buckets and cards
 * and starts CRCountdown. Cards report back through OnDropCorrect and OnDropWrong on the static
 * instance; enough correct drops end the round and call StartGame again, while the countdown
 * reaching zero reloads the scene. playing gates drops and the countdown, and count tracks correct
 * drops within a round.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Random = UnityEngine.Random;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Association_Initial_Letter_Word_4 : Challenge
{
    [Header("===== LIN_VIS_Association_Initial_Letter_Word =====")]
    public int currentLevel;
    public static Challenge_LIN_VIS_Association_Initial_Letter_Word_4 instance;
    /// <summary>
    /// One stage button is built per character, and Start fills it for each slug.
    /// </summary>
    string bachillerLetters = "";
    /// <summary>
    /// Upper-case letter taken from the pressed stage button. It is the prefix for every word match
    /// and part of the best-time key.
    /// </summary>
    string currentLetter;
    /// <summary>
    /// Seconds per round. It is also the fallback best time and the base for elapsed time,
    /// countdownStart - countdownTime.
    /// </summary>
    int countdownStart = 60;

    public enum ActivitySlug
    {
        LIN_VIS_Association_Initial_Letter_Word_3 = 0,
        LIN_VIS_Association_Initial_Letter_Word_4 = 1,
    }

    public ActivitySlug slug;
    public CanvasGroup canvasGroupStageSelection;
    public CanvasGroup canvasGroupGameplay;
    [Header("===== Stage Selection =====")]
    public GameObject stageSelectionPrefab;
    public GridLayoutGroup m_stageSelectionGridLayoutGroup;
    [Header("===== Gameplay =====")]
    public GameObject categoryPrefab;
    public GameObject optionPrefab;
    public HorizontalLayoutGroup m_countdownHorizontalLayoutGroup;
    public GridLayoutGroup m_CategoriesHorizontalLayoutGroup;
    public GridLayoutGroup m_optionsGridLayoutGroup;
    private AudioPlayer m_audioPlayer;
    public Text textTargetLetter;
    public Text textCountdown;
    public Text textCountdownBest;
    public RectTransform countdownCircle;
    private int bestTime;

    /// <summary>
    /// One bucket's word list. data holds its members, and dataDefinedDistractors, when set, holds
    /// words that start with the target letter but are not members.
    /// </summary>
    public class BachillerCategory
    {
        public string id;
        public string niceName;
        public string[] data;
        public string[] dataDefinedDistractors;

        /// <summary>
        /// Walks data in its current order and keeps the first amount words whose first letter
        /// matches startWith in lower or upper case. With fewer matches it returns all of them,
        /// possibly none. For data {"mono","pato","mosca"}, amount 2 and "M", it returns mono and
        /// mosca.
        /// </summary>
        public List<string> GetCorrects(int amount, string startWith)
        {
            List<string> newData = new List<string>();

            foreach (string s in data)
            {
                if (s.StartsWith(startWith.ToLower()) || s.StartsWith(startWith.ToUpper()))
                {
                    newData.Add(s);
                    if (newData.Count == amount)
                        return newData;
                }
            }

            return newData;
        }

        /// <summary>
        /// Uses the defined distractor list when it has entries. Otherwise it takes up to amount
        /// words from data that do not start with the letter, so the card belongs to this category
        /// but fails the letter test.
        /// </summary>
        public List<string> GetDistractors(int amount, string startWith)
        {
            if (dataDefinedDistractors != null && dataDefinedDistractors.Length > 0)
                return GetDefinedDistractors(amount, startWith);

            List<string> newData = new List<string>();

            foreach (string s in data)
            {
                if (s.StartsWith(startWith.ToLower()) == false && s.StartsWith(startWith.ToUpper()) == false)
                {
                    newData.Add(s);
                    if (newData.Count == amount)
                        return newData;
                }
            }

            return newData;
        }

        /// <summary>
        /// Shuffles the defined list in place, then keeps up to amount entries that do start with
        /// the letter, so these cards pass the letter test but fail the category test.
        /// </summary>
        public List<string> GetDefinedDistractors(int amount, string startWith)
        {
            List<string> newData = new List<string>();
            MathUtils.Shuffle(dataDefinedDistractors);
            foreach (string s in dataDefinedDistractors)
            {
                if (s.StartsWith(startWith.ToLower()) || s.StartsWith(startWith.ToUpper()))
                {
                    newData.Add(s);
                    if (newData.Count == amount)
                        return newData;
                }
            }

            return newData;
        }
    }

    /// <summary>
    /// Start fills this with four categories and shuffles it once. StartGame deals the first
    /// currentLevel + 2, so the same categories stay in front for the whole session.
    /// </summary>
    List<BachillerCategory> bachiller = new List<BachillerCategory>();

    NorriRex.Level[] challengeLevels;
    NorriRex.Level level;

    /// <summary>
    /// Sprite lookups go through vfs, while soundsVfs serves clips for letters, words and companion
    /// messages.
    /// </summary>
    VFS vfs;
    VFS soundsVfs;

    /// <summary>
    /// Base unit for every size in the layout, a quarter of the canvas width.
    /// </summary>
    private float blockSize;

    private ProceduralImageGroup m_proceduralImageGroup;

    /// <summary>
    /// True only while a round is live. OnDropCorrect and CRCountdown stop acting when it is false.
    /// </summary>
    bool playing;

    /// <summary>
    /// Sets the static instance that option cards call into, and adds an AudioPlayer when none is
    /// attached. Gameplay stays non-interactive until a round is dealt.
    /// </summary>
    void Awake()
    {
        instance = this;
        m_audioPlayer = GetComponent<AudioPlayer>();
        if (m_audioPlayer == null)
            m_audioPlayer = gameObject.AddComponent<AudioPlayer>();

        m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
        canvasGroupGameplay.interactable = false;
    }

    IEnumerator Start()
    {
        // In the Windows editor the language is forced to Spanish, which selects the ES folders
        // below.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            DataController.lang = DataController.LANGUAGE.ES;
        }

        complexity = TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();

        // With an asset-bundle manager present, lookups use root and language folders. Otherwise
        // they use per-slug folders under AssetBundle, plus shared sound folders for object names,
        // colours, syllables, numbers and letters.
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
            vfs.AddLocation("AssetBundle/Challenges/" + slug + "/");
            vfs.AddLocation("AssetBundle/Challenges/" + slug + "/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/" + slug + "/prefabs/");
            vfs.AddLocation("AssetBundle/Challenges/" + slug + "/textures/");

            soundsVfs.AddLocation("AssetBundle/Challenges/" + slug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + slug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + slug + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Letters/" + DataController.lang.ToString().ToUpper() + "/");
        }
        GetSizesCanvas(gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        BachillerCategory a = new BachillerCategory();
        BachillerCategory b = new BachillerCategory();
        BachillerCategory c = new BachillerCategory();
        BachillerCategory d = new BachillerCategory();

        // Each slug sets its banner, letters, three levels and four categories. Only the first
        // slug supplies defined distractors, so the second falls back to off-letter words from
        // each category.
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Association_Initial_Letter_Word_3:
                UIViewsController.instance.companionMsg.SetSytaroBanner();
                bachillerLetters = "AEMLRTPC";
                challengeLevels = new NorriRex.Level[]
                {
                    new NorriRex.Level(1, 2),
                    new NorriRex.Level(2, 4),
                    new NorriRex.Level(3, 6)
                };
                a.id = "NAME";
                a.niceName = "Nombre o Apellido";
                a.data = new string[] { "Antonia", "Alonso", "Alfredo", "Álvarez", "Ema", "Escobar", "Emilio", "Ester", "Mario", "Muñoz", "María", "Molina", "Loreto", "Lili", "Leonardo", "López", "Raúl", "Rita", "Rodríguez", "Rivas", "Teresa", "Tomás", "Torres", "Tamara", "Pamela", "Pablo", "Pedro", "Padilla", "Camila", "Calderón", "Correa", "César" };
                a.dataDefinedDistractors = new string[] { "arco", "alfajor", "auto", "anteojos", "estero", "estación", "escoba", "elefante", "molino", "mente", "motor", "maíz", "loro", "lana", "luna", "lentes", "riel", "roto", "reloj", "risco", "tres", "túnel", "títere", "tabla", "pez", "pan", "pétalo", "puente", "color", "columna", "contador", "canto" };
                b.id = "FOOD";
                b.niceName = "Fruta o verdura";
                b.data = new string[] { "apio", "acelga", "arándano", "almendra", "espinaca", "espárragos", "eneldo", "elote", "melón", "manzana", "mandarina", "mora", "limón", "lechuga", "laurel", "lechosa", "repollo", "rabanito", "rúcula", "remolacha", "tomate", "tuna", "tamarindo", "toronja", "pera", "piña", "papa", "pepino", "ciruela", "coliflor", "cerezas", "cilantro" };
                b.dataDefinedDistractors = new string[] { "Asia", "amor", "almohada", "antena", "escuela", "espanto", "espejo", "ensalada", "manto", "medio", "medusa", "mesa", "lino", "lejos", "lotería", "loma", "Raúl", "rey", "remo", "río", "tinte", "trébol", "toma", "túnel", "perla", "penique", "príncipe", "princesa", "calor", "cantar", "comer", "cuidar" };
                c.id = "COUNTRY";
                c.niceName = "País o ciudad";
                c.data = new string[] { "Arica", "Alemania", "Albania", "Antofagasta", "España", "Ecuador", "Etiopía", "Egipto", "México", "Medellín", "Marruecos", "Madrid", "Lima", "Linares", "Londres", "Lisboa", "Rosario", "Roma", "Rusia", "Rumanía", "Tijuana", "Talca", "Texas", "Taiwán", "Turquía", "Perú", "Puebla", "París", "Panamá", "Cuba", "Coquimbo", "Caracas", "Colombia" };
                c.dataDefinedDistractors = new string[] { "Alameda", "África", "Asía", "Antártida", "enero", "espacio", "enfermo", "enchufe", "mediterráneo", "mar", "minero", "médico", "lienzo", "lana", "letrero", "lata", "reo", "roca", "rueda", "ramo", "tridente", "trapo", "trepar", "trueno", "palabra", "pedal", "puerto", "país", "camión", "carro", "casa", "cámara" };
                d.id = "ANIMAL";
                d.niceName = "Animal o insecto";
                d.data = new string[] { "abeja", "águila", "ardilla", "alce", "elefante", "erizo", "escorpión", "emú", "mariposa", "mono", "mapache", "mosca", "loro", "león", "lagarto", "lechuza", "ratón", "rana", "rinoceronte", "reno", "tortuga", "toro", "tiburón", "tucán", "pato", "perro", "perico", "panda", "camello", "cabra", "cerdo", "caballo" };
                d.dataDefinedDistractors = new string[] { "abrazo", "anillo", "almanaque", "alfiler", "error", "emiratos", "estela", "eclipse", "motor", "moto", "marina", "maleta", "lento", "largo", "loco", "rino", "retrato", "retablo", "regla", "reino", "trufa", "trotar", "torta", "trono", "pedazo", "patín", "pecas", "pupitre", "camisa", "copa", "cúpula", "calor" };
                break;

            case ActivitySlug.LIN_VIS_Association_Initial_Letter_Word_4:
                UIViewsController.instance.companionMsg.SetBetoBanner();
                challengeLevels = new NorriRex.Level[]
                {
                    new NorriRex.Level(1, 2),
                    new NorriRex.Level(2, 4),
                    new NorriRex.Level(3, 6)
                };
                bachillerLetters = "FSJDGHLZ";
                a.id = "NAME";
                a.niceName = "Nombre o Apellido";
                a.data = new string[] { "Felipe", "Fernández", "Félix", "Ferrada", "Sofía", "Sandra", "Sergio", "Sánchez", "Juan", "Julia", "José", "Jimenez", "Daniel", "Doris", "Diego", "Donoso", "Gabriela", "Genaro", "Guerra", "Gutierrez", "Hugo", "Hortensia", "Hernández", "Huerta", "Loreto", "Larenas", "López", "Zapata", "Zulema", "Zamora", "Zoila" };
                b.id = "FOOD";
                b.niceName = "Fruta o alimento";
                b.data = new string[] { "frijol", "frambuesa", "fresa", "fetuccini", "sandía", "sardina", "sopa", "salchicha", "jamón", "jalea", "jengibre", "jugo", "durazno", "damasco", "dátil", "dulce", "guinda", "galleta", "garbanzos", "guisantes", "hamburguesas", "helado", "higos", "huevos", "leche", "limón", "lechuga", "lúcuma", "zapallo", "zanahoria", "zarzamora", "zumo" };
                c.id = "COUNTRY";
                c.niceName = "País o ciudad";
                c.data = new string[] { "Francia", "Frutillar", "Finlandia", "Filipinas", "Santiago", "Suiza", "Singapur", "Sudán", "Jalisco", "Jerusalén", "Japón", "Juárez", "Dublin", "Dinamarca", "Dubai", "Dakar", "Guatemala", "Grecia", "Galvarino", "Guadalajara", "Honduras", "Hawai", "Hornopirón", "Honduras", "Letonia", "Londres", "Lima", "Linares", "Zapallar", "Zambia", "Zaragoza", "Zimbabue" };
                d.id = "ANIMAL";
                d.niceName = "Animal, ave o insecto";
                d.data = new string[] { "foca", "flamenco", "faisán", "frailecillo", "sapo", "serpiente", "salmón", "suricata", "jaguar", "jaiba", "jabalí", "jirafa", "dinosaurio", "delfín", "dragón", "dodo", "gato", "gorila", "garza", "gusano", "huemul", "hormiga", "hámster", "hipopótamo", "leopardo", "libélula", "león", "loro", "zorro", "zarigüeya", "zorzal", "zorrillo" };
                break;
        }

        bachiller.Add(a);
        bachiller.Add(b);
        bachiller.Add(c);
        bachiller.Add(d);
        // Shuffled after adding, so the categories that appear at the lower levels differ per
        // session.
        MathUtils.Shuffle(bachiller);

        // For a canvas width of 1200, blockSize is 300. That gives stage cells 345 square, option
        // cells 300 by 75, category cells 360 by 300 and card fonts of round(300 / 7) = 43.
        blockSize = widthCanvas / 4F; ;

        m_stageSelectionGridLayoutGroup.cellSize = Vector2.one * blockSize * 1.15f;
        m_stageSelectionGridLayoutGroup.spacing = new Vector2(blockSize / 10, blockSize / 10);

        m_proceduralImageGroup.Set(0, blockSize / 10);

        m_optionsGridLayoutGroup.cellSize = new Vector2(blockSize, blockSize / 4);
        m_optionsGridLayoutGroup.spacing = Vector2.one * blockSize / 12;


        m_countdownHorizontalLayoutGroup.spacing = blockSize / 10;

        m_CategoriesHorizontalLayoutGroup.cellSize = new Vector2(blockSize * 1.2f, blockSize);
        m_CategoriesHorizontalLayoutGroup.spacing = new Vector2(blockSize / 10, -blockSize / 8);

        // Sizes are written onto the template objects before any clone is made, so every
        // Instantiate below and in StartGame copies them.
        optionPrefab.GetComponent<BoxCollider2D>().size = new Vector2(blockSize / 2, blockSize / 4);
        categoryPrefab.GetComponent<BoxCollider2D>().size = new Vector2(blockSize * 0.65f, blockSize * 0.5f);

        optionPrefab.transform.GetChild(0).GetComponent<Text>().fontSize = Mathf.RoundToInt(blockSize / 7);
        categoryPrefab.transform.GetChild(0).GetComponent<Text>().fontSize = Mathf.RoundToInt(blockSize / 7);

        categoryPrefab.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(blockSize - blockSize / 8, blockSize * 0.8f);

        textTargetLetter.fontSize = Mathf.RoundToInt(blockSize / 3);
        textCountdown.fontSize = Mathf.RoundToInt(blockSize / 3);
        m_countdownHorizontalLayoutGroup.GetComponent<RectTransform>().sizeDelta = new Vector2(blockSize * 2, blockSize / 2);

        // The first slug uses square post-it cards at 0.85 of a block, with best-fit text capped
        // at a fifth of a block. It also sizes the best-time label and the countdown circle.
        if (slug == ActivitySlug.LIN_VIS_Association_Initial_Letter_Word_3)
        {
            m_optionsGridLayoutGroup.cellSize = Vector2.one * blockSize * 0.85f;
            m_optionsGridLayoutGroup.spacing = Vector2.one * blockSize / 12;
            optionPrefab.transform.GetChild(0).GetComponent<Text>().resizeTextForBestFit = true;
            optionPrefab.transform.GetChild(0).GetComponent<Text>().resizeTextMaxSize = Mathf.RoundToInt(blockSize / 5);
            optionPrefab.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = m_optionsGridLayoutGroup.cellSize * 0.75f;
            optionPrefab.GetComponent<Image>().sprite = vfs.Get<Sprite>("post-it");

            textCountdownBest.fontSize = Mathf.RoundToInt(blockSize / 10);
            countdownCircle.sizeDelta = Vector2.one * blockSize * 0.75f;
        }

        categoryPrefab.GetComponent<Image>().sprite = vfs.Get<Sprite>("bucket");



        // Each clone is named by its letter and shows it upper-cased; OnClickButtonStageSelection
        // later reads that text.
        for (int i = 0; i < bachillerLetters.ToCharArray().Length; i++)
        {
            GameObject tempStageSelectionPrefab = Instantiate(stageSelectionPrefab, stageSelectionPrefab.transform.parent);
            tempStageSelectionPrefab.name = bachillerLetters[i].ToString();
            Text text = tempStageSelectionPrefab.transform.GetChild(0).GetComponent<Text>();
            text.fontSize = Mathf.RoundToInt(blockSize * 0.7f);
            text.text = bachillerLetters[i].ToString().ToUpper();
            tempStageSelectionPrefab.SetActive(true);
        }
        // Short wait before the stage selection and the companion prompt are shown.
        yield return new WaitForSeconds(0.2f);
        textCountdown.text = countdownStart.ToString();
        HandleCG(canvasGroupStageSelection);
        UIViewsController.instance.companionMsg.ShowMessageByID("companion_play_stop_letter", soundsVfs);


    }

    /// <summary>
    /// Stops play, resets the countdown label and destroys the active children under both template
    /// parents. The activeInHierarchy check skips inactive children, so an inactive template under
    /// the same parent is kept. Destroy takes effect at the end of the frame.
    /// </summary>
    void ClearGame()
    {
        playing = false;
        textCountdown.text = countdownStart.ToString();
        foreach (Transform t in categoryPrefab.transform.parent)
        {
            if (t.gameObject.activeInHierarchy)
                Destroy(t.gameObject);
        }
        foreach (Transform t in optionPrefab.transform.parent)
        {
            if (t.gameObject.activeInHierarchy)
                Destroy(t.gameObject);
        }

    }
    string UNAME_AC = "";

    /// <summary>
    /// Runs once per round: first from the letter button with the default half-second delay, then
    /// after each finished round with 3 seconds. It shows gameplay, waits and clears the board. If
    /// level reports a win, it advances currentLevel, flags the challenge finished past the last
    /// level and plays the level-completed sequence. Unless the challenge is finished, it then
    /// deals the next board.
    /// </summary>
    private IEnumerator StartGame(float startDelay = 0.5f)
    {
        HandleCG(canvasGroupGameplay);
        // level is fetched before the wait. A win moves currentLevel on, and the board below is
        // dealt for the new index.
        level = challengeLevels[currentLevel];



        yield return new WaitForSeconds(startDelay);
        ClearGame();

        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();

            currentLevel++;

            // With three levels, winning index 2 makes currentLevel 3 and flags the finish, so the
            // block below deals no new board.
            if (currentLevel >= challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }

            ChallengeController.instance.HideUICanvas();

            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
            yield return new WaitForSeconds(timeShowLevelCompleted);

            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);

        }
        if (ChallengeController.instance.finishChallenge == false)
        {


            // Input is blocked while the board is built and the companion speaks. It is re-enabled
            // only after the countdown starts.
            canvasGroupGameplay.blocksRaycasts = false;

            m_optionsGridLayoutGroup.enabled = true;
            // At index 2 four buckets are shown. The first slug shrinks its cards to 0.4 block
            // there, and the bucket grid gets a constraint count of 2 instead of 3.
            if (slug == ActivitySlug.LIN_VIS_Association_Initial_Letter_Word_3 && currentLevel == 2)
            {
                m_optionsGridLayoutGroup.cellSize = Vector2.one * blockSize * 0.4f;
                m_optionsGridLayoutGroup.spacing = Vector2.one * blockSize / 8;
            }
            if (currentLevel == 2)
                m_CategoriesHorizontalLayoutGroup.constraintCount = 2;
            else
                m_CategoriesHorizontalLayoutGroup.constraintCount = 3;


            List<GameObject> optionsInGame = new List<GameObject>();


            // Deals currentLevel + 2 buckets, that is 2, 3 and 4 for the three levels, which stays
            // inside the four categories. Each bucket adds up to two correct and two distractor
            // cards, shuffled together, so level index 2 shows up to 16 cards.
            for (int i = 0; i < currentLevel + 2; i++)
            {
                GameObject tempCategoryPrefab = Instantiate(categoryPrefab, categoryPrefab.transform.parent);
                tempCategoryPrefab.name = bachiller[i].id;
                tempCategoryPrefab.transform.GetChild(0).GetComponent<Text>().text = bachiller[i].niceName;
                tempCategoryPrefab.SetActive(true);

                // Reshuffling data each round changes which matches GetCorrects and GetDistractors
                // pick up first.
                MathUtils.Shuffle(bachiller[i].data);

                var corrects = bachiller[i].GetCorrects(2, currentLetter);
                var distractors = bachiller[i].GetDistractors(2, currentLetter);

                var shuffled = corrects.Concat(distractors).ToList();
                MathUtils.Shuffle(shuffled);

                foreach (string s in shuffled)
                {
                    GameObject tempOptionPrefab = Instantiate(optionPrefab, optionPrefab.transform.parent);
                    // An option is named after the id of a shown category it is correct for.
                    // Opt.Validate compares this name with the bucket name, so every distractor
                    // named "__" is always wrong.
                    BachillerCategory owner = corrects.Contains(s) ? bachiller[i] : bachiller.Take(currentLevel + 2).FirstOrDefault(o => o != bachiller[i] && o.data.Contains(s) && (s.StartsWith(currentLetter.ToLower()) || s.StartsWith(currentLetter.ToUpper())));
                    // Example with letter L on the first slug: the name bucket's defined
                    // distractor "loro" is also in the animal data. If the animal bucket is shown,
                    // the card is named ANIMAL and counts there; otherwise it is named "__".
                    tempOptionPrefab.name = owner != null ? owner.id : "__";
                    tempOptionPrefab.transform.GetChild(0).GetComponent<Text>().text = s;
                    tempOptionPrefab.GetComponent<Image>().color = UIViewsController.instance.GetColorPleIQRandom();
                    tempOptionPrefab.SetActive(true);
                    optionsInGame.Add(tempOptionPrefab);
                }
            }


            // A short wait lets the grid place the cards. The grid is then disabled so it no
            // longer repositions them.
            yield return new WaitForSeconds(0.1f);
            m_optionsGridLayoutGroup.enabled = false;

            if (slug == ActivitySlug.LIN_VIS_Association_Initial_Letter_Word_3)
            {
                foreach (GameObject p in optionsInGame)
                {
                    // Random tilt between -20 and 20 degrees, applied only after the grid is off.
                    p.transform.localRotation = Quaternion.Euler(0, 0, Random.Range(-20f, 20f));
                }

                // The best time is stored per slug, level index and letter, e.g.
                // LIN_VIS_Association_Initial_Letter_Word_3_1_M. A missing key reads as 0 and is
                // replaced by the full countdownStart.
                bestTime = PlayerPrefs.GetInt(slug + "_" + currentLevel + "_" + currentLetter);

                if (bestTime == 0)
                    bestTime = countdownStart;

                textCountdownBest.text = DataController.instance.GetTextUI("ui_best") + ": " + bestTime;

            }

            ChallengeController.instance.ShowUICanvas();
            // The countdown starts only after the companion message has played for its returned
            // duration.
            var msDur = UIViewsController.instance.companionMsg.ShowMessageByID("companion_drag_stop_letter", soundsVfs, true);

            yield return new WaitForSeconds(msDur);
            playing = true;
            canvasGroupGameplay.interactable = true;
            StartCoroutine(CRCountdown());
            canvasGroupGameplay.blocksRaycasts = true;
        }
    }

    int countdownTime;
    /// <summary>
    /// Ticks once per second from countdownStart while playing. When it reaches 0 with the round
    /// still live, it shows the time-out message, waits its length plus one second and reloads the
    /// active scene.
    /// </summary>
    IEnumerator CRCountdown()
    {
        countdownTime = countdownStart;

        while (countdownTime >= 0 && playing)
        {
            yield return new WaitForSeconds(1);
            countdownTime--;
            textCountdown.text = countdownTime.ToString();
            if (countdownTime == 0 && playing)
            {
                ChallengeController.instance.ShowUICanvas();
                var dur = UIViewsController.instance.companionMsg.ShowMessageByID("companion_time_stop_letter", soundsVfs);
                yield return new WaitForSeconds(dur + 1);
                ChallengeController.instance.HideUICanvas();
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }
        }
    }

    /// <summary>
    /// Correct drops in the current round; reset to 0 when the round is won.
    /// </summary>
    int count = 0;
    /// <summary>
    /// Hides and disables both groups, then enables only cg, so exactly one of stage selection and
    /// gameplay is visible and takes input.
    /// </summary>
    private void HandleCG(CanvasGroup cg)
    {
        canvasGroupStageSelection.alpha = 0;
        canvasGroupStageSelection.interactable = false;
        canvasGroupStageSelection.blocksRaycasts = false;
        canvasGroupGameplay.alpha = 0;
        canvasGroupGameplay.interactable = false;
        canvasGroupGameplay.blocksRaycasts = false;
        cg.alpha = 1;
        cg.interactable = true;
        cg.blocksRaycasts = true;
    }

    /// <summary>
    /// Called by the stage buttons. It plays the clip named after the letter, stores the letter,
    /// writes the heading, starts the level bar at 0 and starts the first round.
    /// </summary>
    public void OnClickButtonStageSelection(Text text)
    {
        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(text.text));

        currentLetter = text.text;
        // For a fontSize of 100 the heading becomes "<size=50>Letra</size> M".
        textTargetLetter.text = "<size=" + Mathf.RoundToInt(textTargetLetter.fontSize / 2) + ">Letra</size> " + currentLetter;
        UIViewsController.instance.companionMsg.HideMessageNow();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Plays the word's clip, looked up by its text with accents removed; if no clip is found,
    /// nothing plays.
    /// </summary>
    public void OnClickOpt(Text text)
    {
        var opname = text.text;
        var op1 = RemoveDiacritics(opname);
        var ac = soundsVfs.Get<AudioClip>(op1);

        if (ac != null)
            aEnv.PlayOneShot(ac);
    }

    /// <summary>
    /// Decomposes the text to form D, drops non-spacing marks and recomposes it, so "limón" becomes
    /// "limon" and "Muñoz" becomes "Munoz".
    /// </summary>
    private string RemoveDiacritics(string text)
    {
        var s = text.Normalize(NormalizationForm.FormD);
        var sb = new StringBuilder(s.Length);
        for (int i = 0; i < s.Length; i++)
        {
            char c = s[i];
            if (System.Globalization.CharUnicodeInfo.GetUnicodeCategory(c) != System.Globalization.UnicodeCategory.NonSpacingMark)
            {
                sb.Append(c);
            }
        }

        return sb.ToString().Normalize(NormalizationForm.FormC);
    }

    private void SetACBySlug()
    {
        switch (this.slug)
        {
            case ActivitySlug.LIN_VIS_Association_Initial_Letter_Word_3: break;
            case ActivitySlug.LIN_VIS_Association_Initial_Letter_Word_4: UNAME_AC = ""; break;
        }
    }

    /// <summary>
    /// Does nothing when no round is live. Each call plays the success sounds and fills the level
    /// bar. The round ends when count reaches (currentLevel + 1) * 2, that is 2, 4 and 6 for the
    /// three levels.
    /// </summary>
    public void OnDropCorrect(string id)
    {
        if (!playing)
            return;

        SetACBySlug();

        if (!string.IsNullOrEmpty(UNAME_AC))
            ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);

        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] {
            GetAudioClip ("Touch/card_success", "EN"),
            ChallengeController.instance.GetAudioClipRandomCongratulation (false)
        });
        UIViewsController.instance.companionMsg.HideMessageNow();
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        int corrects = (currentLevel + 1) * 2;
        count++;
        if (count == corrects)
        {
            // Elapsed seconds are countdownStart - countdownTime, e.g. 60 - 42 = 18. On the first
            // slug, a time lower than the stored best is saved and shown.
            if (slug == ActivitySlug.LIN_VIS_Association_Initial_Letter_Word_3 && countdownStart - countdownTime < bestTime)
            {
                PlayerPrefs.SetInt(slug + "_" + currentLevel + "_" + currentLetter, countdownStart - countdownTime);
                textCountdownBest.text = DataController.instance.GetTextUI("ui_best") + ": " + (countdownStart - countdownTime);
            }

            // Play stops and input is blocked before the 3-second StartGame, which then checks the
            // level for a win.
            playing = false;
            canvasGroupGameplay.interactable = false;
            canvasGroupGameplay.blocksRaycasts = false;
            count = 0;
            StartCoroutine(StartGame(3));
        }


    }

    /// <summary>
    /// Plays the wrong-card and try-again sounds. Unlike OnDropCorrect, it is not gated by playing
    /// and leaves count unchanged.
    /// </summary>
    public void OnDropWrong(string id)
    {
        SetACBySlug();

        if (!string.IsNullOrEmpty(UNAME_AC))
            ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);

        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] {
            GetAudioClip ("Touch/card_wrong", "EN"),
            ChallengeController.instance.GetAudioClipTryAgain ()
        });
    }
}
