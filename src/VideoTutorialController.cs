using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class VideoTutorialController : MonoBehaviour
{

    string id = "";																				// identificadro del experimento a realizar
    int totalSteps;																				// total de pasos que tiene la experiencia
    int currentStep = 1;																		// paso actual
    public RawImage videoBottom;																// objeto que va a contener un stack de imagenes que va a mostrar la animacion
    public RawImage videoTop;																	// objeto que va a contener un stack de imagenes que va a tapar y mostrar un efecto 
    public Text uiText3dPart;																	// texto que acompania las indicaciones de la animacion
    public Button btnPrev;																		// boton para regresar paso
    public Button btnNext;																		// boton para siguiente paso
    public Button btnAgain;																		// boton para repetir video

    UICalbenixTutorialModeling parentScript;														// referencia al controlador principal
    VFS mainSoundsVfs;																			// vfs donde se guardan los audios
    ClayExperienceSteps m_clayExperienceSteps;													// script para controlar la aparicion de partes

    List<List<Texture>> videoSteps = new List<List<Texture>>();									// lista de listas que contiene los stacks de imagenes(Texture)
    string lastExp = "";																		// ultimo experimento visualizado. Se utiliza para guardar especie y limpiar mamporia y que no se vaya la vida
    public AudioSource m_audioSource;															// audio de la animacion explicativa
    VideoTutorialController.JsonClayRootObject jsonClay;										// Json con los datos de la animacion de armado
    AssetBundleLoader.AssetBundleBank bank;														// Banco de recursos del asset bundle

    NorriRex.Level[] challengeLevels;													// array de pasos(no de niveles del juego)

    public bool ready;																			// para saber si el controlador cargo todo y ya puede mostrar el video
    void Awake(){
        // The AudioSource is created at runtime, so any value assigned to the public field in the
        // inspector is replaced.
        m_audioSource = gameObject.AddComponent<AudioSource>(); // instanciamos fuente audio
        btnPrev.onClick.AddListener(Prev);														// agregamos claback de boton
        btnNext.onClick.AddListener(Next);														// agregamos claback de boton
        // Replay reuses Show with fromReplay set, which restarts the frames and the part display
        // without resetting the message.
        btnAgain.onClick.AddListener(() => { Show(true); });									// agregamos claback de boton
    }

    // recibe el id del experimento, el controlador del modelo 3d y el banco de recursos
    public void Initialize(string idi18, UICalbenixTutorialModeling script, AssetBundleLoader.AssetBundleBank b){

        ready = false;																			// decimos que no esta listo
        bool skipAB = false;																	// por default carga el asset bundle

        // When the same experiment is opened again, the textures and JSON already in memory are
        // reused. Any other id unloads every cached frame first so two experiments' stacks are
        // never held together.
        if(lastExp != ""){                                                                      // si existe un experimento previo, visto antes
            if (lastExp != idi18) {                                                             // validamos que no sea el mismo
                foreach (List<Texture> l in videoSteps) {                                       // para cada stack de imagenes
                    foreach (Texture t in l) {                                                  
                        Resources.UnloadAsset(t);                                               // limpiamos de mamporia
                    }
                }
                // UnloadAsset frees the textures themselves. UnloadUnusedAssets also frees
                // whatever they left unreferenced, and it runs before the new bundle frames are
                // requested.
                Resources.UnloadUnusedAssets();                                                 // aseguramos limpieza total
                videoSteps = new List<List<Texture>>();                                         // vaciamos la lista
            } else {                                                                            // si son iguales
                skipAB = true;                                                                  // no cargamos el asset bundle
            }
        }

        bank = b;                                                                               // guardamos la referencia del banco de recursos
        parentScript = script;                                                                  // guardamos el controlador principal
        mainSoundsVfs = script.mainScript.soundsVfs;
        GameObject obj = script.object3D;                                                       // tomamos el modelo 3d de la referencia a armar
        // Every Initialize restarts the tutorial at the first step, even when the cached data is
        // reused.
        currentStep = 1;                                                                        // regresamos el paso actual a 1
        id = idi18;                                                                             // guardamos el id del experimento
        lastExp = idi18;                                                                        // guardamos el ultimo experimento visualizado
        m_clayExperienceSteps = obj.GetComponent<ClayExperienceSteps>();                        // extraemos el script controlador de armado del objeto
        uiText3dPart.fontSize = Mathf.RoundToInt(script.mainScript.blockSize / 3f);             // configuramos tamanio de la letra en base al tamanio base

        if (!skipAB) {                                                                          // si no es el mismo experimento
            LoadJson("clay_" + id);                                                             // cargamos el json de armado 
        } else {                                                                                // si existe un experimento previo y es el mismo, omitimos cargar todo de nuevo
            // The reuse path sets progress and ready at once, because VideoPreload, which would
            // normally do it, is skipped.
            parentScript.loadAsyncProgress = 100;                                               // actualizamos el porcentaje de carga
            ready = true;                                                                       // decimos que estamos listo
        }

    }
    // recibe los pasos totales en el json y va agregando cada stack de imagenes del asset bundle a la lista
    IEnumerator VideoPreload(){
        // configuramos pasos
        challengeLevels = new NorriRex.Level[1] {
            new NorriRex.Level(1, (totalSteps-1)),													// removemos el ultimo paso que es una explicacion de exito, no realiza arma
        };
        parentScript.mainScript.ConfigureLevelBar(challengeLevels);												// configuramos barra de progreso

        float pc = 0;											              										// progreso de carga, para saber cuando mostrar todo
        for (int i = 1; i <= totalSteps; i++) {						           								// iteramos pasos
            // Loading progress runs from just above 50 to 100 over the steps. With 4 steps it
            // reports 62.5, 75, 87.5 and then 100, so the last value written is always 100 when
            // there is at least one step.
            pc = ((float)i * 50 / (((float)totalSteps)) + 50);														// sumamos 50% porque ya se realizaron sistemas de particulas, asi nos aseguramos de no dejar al usuario sin repsuesta
            VideoTutorialController.JsonClay data = GetClayInfo(i-1);                                               // conseguimos el paso actual
            List<Texture> temp = new List<Texture>();																// creamos el stack del paso actual
            string path;																							// path al va a cargar las imagenes
            Texture texture;																						// auxiliar para agragar imagen especifica
            // A missing frame is skipped, so a stack can hold fewer textures than data.frames
            // says. The animation plays whatever was found.
            for (int frames = 1; frames <= data.frames; frames++){                                                  // iteramos la cantidad de frames que contiene determinado paso
                path = id + "/step_" + i + "/frame_" + frames;														// path la bundle, ej: 3/step_1/frame_1
                texture = bank.GetAsset<Texture>(path);															    // conseguimos textura
                Debug.Log("TX: " + texture + " - " + path);
                if(texture != null){																				// si existe
                    temp.Add(texture);																				// agreagamos al stack de imagenes
                }
                // Yielding once per frame spreads bundle lookups over many frames. Loading time
                // therefore grows with the total frame count.
                yield return null;																					// esperamos un frame para no trancarnos mientras se configura.
            }
            // The stacks are appended in step order, so videoSteps[n] matches JSON entry n and
            // step folder n + 1.
            videoSteps.Add(temp);                                                                                   // una vez configurado el stack de imagenes del paso, lo agregamos a la lista de la merienda
            temp = null;																							// limpiamos las mamporias
            data = null;                                                                                            // limpiamos mamporias
            parentScript.loadAsyncProgress = pc;																	// mandamos a actualizar progreso de carga
        }
        parentScript.loadAsyncProgress = pc;																		// nos aseguramos que cargo el 100% y actualizamos el porcentaje
        ready = true;																								// decimos que ya esta todo cargado
    }
    // avanza el paso en la animacion y en los pasos en criterion pleIQ. Una vez que termina los pasos manda a quitar todo y a mayon ejercicio
    public void Next() {
        // The progress bar is configured with totalSteps - 1 steps, so it is not advanced when
        // moving past the final step, which is an outro step and not a building step.
        if (currentStep < totalSteps) {                     // si hay mas pasos que avanzar
            parentScript.mainScript.IncreaseLevelBar();     // incrementamos progreso de criterion pleIQ
        } 
        currentStep++;                                      // incrementamos pasos de la animacion
        Show();                                             // mostramos siguiente paso
    }
    // retrocede el paso en la animacion y en los pasos en criterion pleIQ.
    public void Prev() {
        // The bar is decreased even when currentStep is already 1. Prev is normally unreachable
        // there because its button is hidden on the first step.
        parentScript.mainScript.DecreaseLevelBar();         // Disminuimos progreso de criterion pleIQ
        if (currentStep > 1) {                              // si ya se llega al inicio no se puede retroceder
            currentStep--;                                  // disminuimos pasos
        }
        Show();                                             // mostramos siguiente pasos
    }
    /* muestra el paso en curso del video explicativo*/
    public void Show(bool fromReplay=false) {
        if (!ready) {                       // nos aseguramos que no pueda mostrar nada hasta que se precarga todo y que no se pueda salir del ejercicio
            return;                         // si no esta listo lo detenemos aqui
        }
        parentScript.mainScript.PlayButtonSound(1);                                                     // reproducimos sonido de accion
        // Navigation stays locked for 1.1 seconds via EnableNavigationButtons, so rapid taps
        // cannot stack step changes. The hidden-end path returns before the buttons are
        // re-enabled.
        btnPrev.interactable = false;                                                                   // desactivamos botones de navegacion
        btnNext.interactable = false;                                                                   // desactivamos botones de navegacion

        // si esta en el ultimo paso
        if ((currentStep - 1) == totalSteps) {
            parentScript.HideTutorialScreen();                                                          // mandamos a quitar todo y llamar al siguiente ejercicio
            return;                                                                                     // detenemo ejecucion
        }

        btnAgain.gameObject.SetActive(false);                                                            // ocultamos boton de replay
        parentScript.mainScript.ShowLevelBar();                                                          // activamos barra de progrsso de pleIQ
        // This only depends on totalSteps being positive, so Next is shown on every step,
        // including the last, where pressing it leaves the tutorial.
        btnNext.gameObject.SetActive(((totalSteps > 0) ? true : false));                                // si hay mas pasos correctos se activa el boton de siguiente paso, vitail porque al final hay pasos que no aplican a eso
        btnPrev.gameObject.SetActive(((currentStep == 1) ? false : true));                              // mientras no se este en el primer paso se puede regresar

        m_clayExperienceSteps.HideAll();                                                                // mandamos a ocultar todas las partes en pantalla
        VideoTutorialController.JsonClay step = GetClayInfo(currentStep-1);                             // obtenemos la informacion actual
        string txt = step.text;                                                                         // texto que se mostrara en pantalla en lados de pleIQ
        string part = step.model;                                                                       // nombre del modelo y del label superior
        // Only a real step change resets the companion message and the part label. A replay keeps
        // the text already on screen.
        if (!fromReplay) {                                                                              // sino es un evento de replay
            UIViewsController.instance.companionMsg.HideMessageNow();                                   // mandanis a dejar de hablar
            UIViewsController.instance.companionMsg.SetLinesByLeght(txt);                               // pasamos el texto
            UIViewsController.instance.companionMsg.ShowMessage(0f, false);                            // le decimos que comience a hablar
            uiText3dPart.text = part.ToUpper();                                                         // actualizamos el texto de las partes de arriba
            // Audio clips are numbered from 1, matching currentStep. For example, id 3 on step 2
            // loads Indications/3/step_2.
            m_audioSource.clip = mainSoundsVfs.Get<AudioClip>("Indications/" + id + "/step_" + (currentStep), true);  // configuramos audio competemntario que reproduce el video explicativo
            m_audioSource.Play();                                                                       //  hacemos play                                                          
        } else {                                                                                        // si fue promovido por un eveto de replay
            // Replay restarts the narration only when it has finished, so repeated taps do not cut
            // the clip off and restart it.
            if (!m_audioSource.isPlaying) {                                                             // nos aseguramos que no se este reproduciendo aun
                m_audioSource.clip = mainSoundsVfs.Get<AudioClip>("Indications/" + id + "/step_" + (currentStep), true); // configuramos audio competemntario que reproduce el video explicativo 
                m_audioSource.Play();                                                                   // hacemos play
            }
        }

        m_clayExperienceSteps.Show(currentStep - 1);            // mandamos a mostrar el paso actual

        // Stopping every coroutine here cancels a running frame animation and a pending button
        // re-enable from the previous step. It would also cancel VideoPreload, but Show returns
        // early until ready is set, so preloading is finished by then.
        StopAllCoroutines();                                    // nos aseguramos de que no este haciendo nada
        // The new step's animation starts on the next coroutine tick. Clearing the bottom layer
        // first keeps the previous step's last frame from showing under the fading top layer.
        videoBottom.texture = null;                             // quitamos la textura para que no muestre la anterior y se trabe
        StartCoroutine(PlayVideo());                            // mandamos inicar video
        StartCoroutine(EnableNavigationButtons());              // mandamos a levantar los botones de navegacion
    }

    /* bloque que renderiza las texturas simulando un video*/
    IEnumerator PlayVideo() {
        List<Texture> currentVideo = videoSteps[currentStep-1];                                // conseguimos el stack actual
        int total = currentVideo.Count;                                                        // conseguimos la cantidad de texturas del stack
        for (int i = 0; i < total; i++) {                                                      // iteramos texturas
            videoTop.color = Color.white;                                                      // ponemos color aca porque se intercambian dependiendo del paso, asi no se ve un salto
            videoTop.texture = currentVideo[i];                                                // renderizamos el frame actual
            // On the last frame, next equals i, so the bottom layer holds the same texture and the
            // loop exits before any fade. A one-frame step shows that frame and offers replay at
            // once.
            int next = (((i + 1) > (total - 1)) ? i : (i + 1));                                // conseguimos el siguiente frame o mantenemos en el mismo en caso de ser el ultimo frame del video
            videoBottom.texture = currentVideo[next];                                          // ponememos en la "capa de abajo" el siguiente frame
            if (next == i) {                                                                   // si el siguiente es igual al actual, estamos al final del video                                           
                btnAgain.gameObject.SetActive(true);                                           // hacemos visible el boton de replay
                yield break;                                                                   // nos salimos de la corutina
            }
            yield return new WaitForSeconds(0.1f);                                             // esperamos X cantidad de segundos
            // Alpha goes 255, 200, 145, 90, 35 and the loop stops before reaching zero, so each
            // frame change takes five rendered frames of fade on top of the 0.1 second wait.
            for (int b = 255; b > 0; b -= 55) {                                                // de manera manual iteramos el Alpha del render superior para crear un efecto de desvanecimiento y el efecto renderizado
                videoTop.color = new Color32(255, 255, 255, (byte)b);                          // reduce la opacidad del video superior, simulando asi un efecto de animacion de cambio de frames
                yield return null;                                                             // esperamos cambiar de frame (16ms) para no aumentar la opacidad del Alpha mucho mas rapido que el video
            }
        }
        // This is reached only when the stack is empty, because a non-empty stack always leaves
        // through the early break on its last frame.
        btnAgain.gameObject.SetActive(true);                                                    // en caso de que no se ejecute el if de arriba nos aseguramos de siempre activar el boton de replay
    }

    /* habilita los botones de navegacion*/
    IEnumerator EnableNavigationButtons() {
        yield return new WaitForSeconds(1.1f);                                                  // ponemos un delay para ser delicados y evitar spamear mas que nada
        btnPrev.interactable = true;                                                            // habilitamos boton
        btnNext.interactable = true;                                                            // habilitamos boton
    }

    //cargamos json con la informacion de la animacion de exito. Viene de todos los experimentos
    public void LoadJson(string nameFile) {
        Debug.Log("<json> = LoadJson: " + nameFile);
        // The file is looked up as Resources/Clay/clay_<id>, separately from the asset bundle that
        // holds the frames.
        TextAsset loadJson = (TextAsset)Resources.Load("Clay/" + nameFile);                                   // preparamos objeto que va a contener la informacion de la DB. JSON
        if (loadJson != null && !string.IsNullOrEmpty(loadJson.text)){                              // Asercion: Archivo JSON tiene que contener informacion
            jsonClay = new VideoTutorialController.JsonClayRootObject();                                      // creamos nuevo objeto DBItem
            // Line breaks are stripped before parsing, which would also remove any line break
            // inside the step texts.
            jsonClay = JsonUtility.FromJson<VideoTutorialController.JsonClayRootObject>(loadJson.text.Trim().Replace("\n", "").Replace("\r", ""));  // pasamos el contenido del JSON a nuestra clase configurable de JSON y lo mandamos a inicializar, quitamos espacios y saltos de linea para evitar errores de parseo.
        }
        else{                                                                                       // si la peticion fallo
            Debug.LogError("<i18n> - File not found " + nameFile);                                  // mostrar error y terminar ejecucion
            return;
        }
        // totalSteps comes straight from the JSON array length. When the file is missing, the
        // method returns early, ready stays false and Show does nothing.
        totalSteps = jsonClay.data.Length;                                                                     // pasamos a la variable total de pasos
        StartCoroutine(VideoPreload());                                                             // mandamos a pre cargar videos
    }
    //returna la informacion del json de un paso especifico
    public VideoTutorialController.JsonClay GetClayInfo(int step) {
        // The step index is zero-based here, while currentStep is one-based, so callers pass
        // currentStep - 1.
        return jsonClay.data[step];
    }
    /* datos de un paso de la animacion de armado */
    [System.Serializable]
    public class JsonClay {
        public string text;
        public string model;
        public int frames;

        public static VideoTutorialController.JsonClay CreateFromJSON(string jsonString) {
            return JsonUtility.FromJson<VideoTutorialController.JsonClay>(jsonString);
        }
    }

    [System.Serializable]
    public class JsonClayRootObject {
        public VideoTutorialController.JsonClay[] data;
    }

}
