using UnityEngine;

/// <summary>
/// Two-tap cycle: the first tap starts an eruption, the next tap after the previous lava has fully
/// faded pours new lava.
/// </summary>
public class Volcano : Experience
{
    /// <summary>
    ///     Tiempo en solificar la lava.
    /// </summary>
    public float solificication_time = 1f;

    /// <summary>
    ///     Velocidad de movimiento de la lava.
    /// </summary>
    public float fall_vel = .1f;

    /// <summary>
    ///     Tiempo de duración de la erupción.
    /// </summary>
    public float em_time = 7f;

    /// <summary>
    ///     Sombra de la lava.
    /// </summary>
    public float alf = 1;

    /// <summary>
    ///     Materiales de la lava en la erupción.
    /// </summary>
    private Material[] lava_mat;

    /// <summary>
    ///     Sistema de particulas para la erupción.
    /// </summary>
    private ParticleSystem explosion_ps;

    /// <summary>
    ///     Sistema de particulas del vapor.
    /// </summary>
    private ParticleSystem steam_ps;

    /// <summary>
    ///     Fuente de audio para el sonido del vapor.
    /// </summary>
    private AudioSource steam_sound;

    /// <summary>
    ///     Color a del gradiente de la lava.
    /// </summary>
    public Color lava_a, lava_b, rock_a, rock_b;

    /// <summary>
    ///     Valor de solificación de la lava desde 0 hasta solificatión time.
    /// </summary>
    private float solif;

    /// <summary>
    ///     Corte en la lava, en donde empezará a cambiar. Siempre avanzando
    ///     hacia lava_cut_end a velocidad de fall_vel.
    ///     Para los materiales de lava en los shaders, _Cut inicia desde 0
    ///     hasta lava_cut_end.
    ///     Entre el valor 0 y 1, es la propiedad stransparent.
    /// </summary>
    public float cut;

    /// <summary>
    ///     Tiempo restante de la erupción.
    ///     Cuando el valor es cero, se detiene la erupción.
    /// </summary>
    private float remain;

    /// <summary>
    ///     Valor de sonido del vapor.
    /// </summary>
    public float steam_sound_volume = .1f;
    private float steam_vol;

    /// <summary>
    ///     Velocidad de desvanecimiento de la lava.
    /// </summary>
    private float lava_fade_speed = .2f;

    /// <summary>
    ///     Velocidad de sonido del vapor
    /// </summary>
    public float steam_sound_speed = .5f;

    /// <summary>
    ///     Indica el índice de la textura de lava a fluir.
    /// </summary>
    private int lava_id;

    /// <summary>
    ///     Indica cuando se ha de generar lava.
    /// </summary>
    private bool do_lava;

    /// <summary>
    ///     Fin del corte de la lava.
    /// </summary>
    public float lava_cut_end = 1.3f;

    private Color ma, mb;

    void Start()
    {
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioVolcano();
        Transform lava = transform.Find("Lava");
        // Each child of "Lava" is one lava layer; the layers are used in turn, one per pour.
        lava_mat = new Material[lava.childCount];
        for(int i=0; i<lava.childCount; i++)
        {
            Renderer r = lava.GetChild(i).GetComponent<Renderer>();
            lava_mat[i] = r.material;
            // Render queue 2999 draws the lava just before the transparent queue, so its faded
            // alpha blends after opaque scenery.
            r.material.renderQueue = 2999;
        }
        // Zero alpha means no lava is showing, which is the condition OnClick checks before
        // pouring.
        alf = 0f;
        cut = 0f;
        remain = 0f;

        explosion_ps = transform.Find("explosion_ps").GetComponent<ParticleSystem>();
        explosion_ps.Stop( true );

        steam_ps = transform.Find("steam_ps").GetComponent<ParticleSystem>();
        steam_sound = transform.Find("steam_ps").GetComponent<AudioSource>();
    }

    private void OnMouseDown() 
    {
        OnClick();
    }

    void Update()
    {
        // La lava permanece un tiempo para solificarse (exponencial a 1).
        // Sabiendo que _Cut tiene un valor de 1.3 a 0, dejar ese tiempo para solificarse, para aminorar la lava.
        cut += fall_vel * Time.deltaTime * alf * (1f - Mathf.Min(1f, 2f*solif/solificication_time));

        // Se cambia el color de la lava
        lava_mat[lava_id].SetColor("_A", lava_a);
        lava_mat[lava_id].SetColor("_B", lava_b);

        // Cuando la lava llegue a 1.3, se solifica
        if( cut >= lava_cut_end )
        {
            // Rock colour reaches full at half the solidifying time (rock_val = 2*solif/time),
            // then holds until solif reaches the limit.
            if( solif < solificication_time )
            {   // Empieza a solificar primera parte
                solif = Mathf.Min(solificication_time, solif + Time.deltaTime);
                float rock_val = Mathf.Min(1f, 2f*solif/solificication_time);
                lava_mat[lava_id].SetColor("_A", Color.Lerp(lava_a, rock_a, rock_val));
                lava_mat[lava_id].SetColor("_B", Color.Lerp(lava_b, rock_b, rock_val) );
            }
            else
            {
                // Cuando la lava ya no exista, oscurecer el color
                lava_mat[lava_id].SetColor("_A", rock_a);
                // Both gradient ends are set to rock_a, leaving a single flat rock colour.
                lava_mat[lava_id].SetColor("_B", rock_a);
                if( alf > 0f )
                {   // Desvanece la altura de la lava
                    // With lava_fade_speed 0.2 the lava takes 5 seconds to go from alpha 1 to 0.
                    alf -= Time.deltaTime * lava_fade_speed;
                    if( alf < 0f ) alf = 0f;
                }
                else
                {   // Detiene el audio del vapor
                    steam_sound.Stop();
                }
                if( steam_ps.isPlaying ) steam_ps.Stop();
                steam_sound.volume = alf * steam_sound_volume;
            }
        }
        else if( cut > 1f )
        {
            if( !steam_ps.isPlaying )
            {
                steam_ps.Play();
                steam_sound.Play();
            }
            // At steam_sound_speed 0.5 the ramp reaches full volume in about 2 seconds.
            if( steam_vol < 1f ) steam_vol += Time.deltaTime * steam_sound_speed;
            steam_sound.volume = steam_vol * steam_sound_volume;
        }

        // remain goes slightly negative after the stop, so the eruption particles are stopped only
        // once.
        if( remain >= 0f )
        {
            remain -= Time.deltaTime;
            if( remain <= 0f ) explosion_ps.Stop( true );
        }
        lava_mat[lava_id].SetFloat("_Cut", cut);
        lava_mat[lava_id].SetColor("_Color", new Color(1f, 1f, 1f, alf));
    }
    
    private void SetAudioVolcano()
    {
        // Four sources: indices 0 to 2 hold the eruption clips and 3 holds the lava clip.
        AddAudioSources(gameObject, 4);
        sounds = GetComponents<AudioSource>();
        for(int i = 0; i<3; i++)
        {
            sounds[i].clip = soundsHandler.GetSound("volcano_eruption_" + (i+1));
        }
        sounds[3].clip = soundsHandler.GetSound("volcano_lava");
        SetAudioMixers(sounds, "Experience","Character");
    }

    public void OnClick()
    {
        if( do_lava )
        {
            if( alf <= 0f )
            {
                // Para generar la lava, reinicia solificatión y aumenta la alpha de la lava
                solif = 0f;
                alf = 1f;
                cut = 0f;
                // Moves to the next lava layer, wrapping to 0 after the last.
                lava_id = (lava_id+1) % lava_mat.Length;
                sounds[3].Play();
                do_lava = false;
                steam_vol = 0f;
            }
        }
        else
        {
            // A new eruption is accepted only after the previous one's em_time has run out.
            if( remain <= 0f )
            {
                // Para generar la erupción, generar lava
                do_lava = true;
                explosion_ps.Play( true );
                // Random.Range with integers excludes the upper bound, so one of sources 0 to 2
                // plays.
                sounds[Random.Range(0,3)].Play();
                remain = em_time;
            }
        }
    }
}
