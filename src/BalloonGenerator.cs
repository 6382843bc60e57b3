/*
 * In Awake, creates an rx by ry grid of coloured balloons, each with a BalloonMagicWords mover,
 * and copies four of them into sel. Shapes and colours cycle through balloon_def and colors. The
 * four picks are consecutive creations, shuffled among themselves. The whole grid is then shuffled
 * before positions are assigned, so the picks land at random spots.
 */
using UnityEngine;

public class BalloonGenerator : MonoBehaviour
{
    public float sep = 0.4f;
    public float rands = 0.1f;

    public float randz = 0.1f;

    [System.Serializable]
    public class ColorDef
    {
        public Challenge_INTER_LIN_1_Magic_Words.Phrases word;
        public Color color;
    };

    [System.Serializable]
    public class BalloonDef
    {
        public GameObject prefab;
        public Challenge_INTER_LIN_1_Magic_Words.Phrases shape_word;
        public Texture2D shape_icon;
    };

    public ColorDef[] colors;
    public BalloonDef[] balloon_def;
    
    public int rx;
    public int ry;
    


    public BalloonMagicWords[] generated;
    public BalloonMagicWords[] sel;

    // Start is called before the first frame update
    void Awake()
    {
        generated = new BalloonMagicWords[rx* ry];
        sel = new BalloonMagicWords[4];

        int shape_index = 0;
        int color_index = 0;

        for( int i=0; i<rx * ry;i++)
        {
            GameObject balloon = GameObject.Instantiate(balloon_def[shape_index].prefab);
            balloon.transform.SetParent(this.transform);
            balloon.GetComponent<Renderer>().material.color = colors[color_index].color;
            float scale = Random.Range(0.9f, 1.5f);
            balloon.transform.localScale = new Vector3(scale, scale, scale);
            generated[i] = balloon.AddComponent<BalloonMagicWords>();
            generated[i].force = 5;
            generated[i].color_id = color_index;
            generated[i].shape_id = shape_index;

            // Balloon i gets shape i mod balloon_def.Length and colour i mod colors.Length. With 3
            // shapes and 4 colours, the same pair recurs every 12 balloons.
            shape_index = (shape_index + 1) % balloon_def.Length;
            color_index = (color_index + 1) % colors.Length;
            
        }

        // Integer Random.Range excludes its upper bound, so startAt is at most rx*ry-5 and all
        // four picks stay in range. For example, a 5 by 4 grid gives startAt 0 to 15.
        int startAt = Random.Range(0, rx * ry - 4);
        for( int i=0; i<sel.Length; i++)
        {
            sel[i] = generated[i + startAt];
        }

        for( int i=0; i<sel.Length; i++)
        {
            int idx0 = Random.Range(0, sel.Length);
            int idx1 = Random.Range(0, sel.Length);
            // Forcing a different second index makes every pass swap two distinct slots.
            if( idx0 == idx1)
            {
                idx1 = (idx0 + 1) % sel.Length;
            }

            BalloonMagicWords tmp = sel[idx0];
            sel[idx0] = sel[idx1];
            sel[idx1] = tmp;
        }

        for( int i=0; i<rx * ry; i++)
        {
            int idx0 = Random.Range(0, rx * ry);
            int idx1 = Random.Range(0, rx * ry);
            if( idx0 == idx1)
            {
                idx1 = (idx0 + 1) % ( rx * ry);
            }

            // sel holds references, so shuffling generated moves the chosen balloons without
            // changing which ones sel names.
            BalloonMagicWords tmp = generated[idx0];
            generated[idx0] = generated[idx1];
            generated[idx1] = tmp;

        }

        for( int y=0; y<ry; y++)
        {
            for( int x=0; x<rx; x++)
            {
                GameObject balloon = generated[y * rx + x].gameObject;
                // With rx 4 and sep 0.4, x values 0 to 3 give px of -0.8, -0.4, 0 and 0.4, before
                // random jitter of up to rands either way.
                float py = (y - ry * 0.5f) * sep + Random.Range(-1.0f * rands, 1.0f * rands);
                float px = ( x - rx * 0.5f) * sep + Random.Range(-1.0f * rands, 1.0f * rands);
                balloon.transform.localPosition = new Vector3(px, py, Random.Range(-1 * randz, 1 * randz));
            }
        }
    }
}
