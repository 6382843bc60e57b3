/*
 * Represents one spawned word character. Set skins it with a texture and the word text, places it
 * and remembers its container. The claw switches its physics off with DisablePhysics while
 * carrying it and back on with BackToParent. FixedUpdate clears the highlight and makes it hop now
 * and then while the claw is Moving.
 */
using UnityEngine;


public class Machine_Char : MonoBehaviour
{

    public string id;
    public string group;
    public TextMesh[] texts;

    MeshRenderer m_mesh;
    Rigidbody m_rigidbody;
    BoxCollider m_box;
    /// <summary>
    /// Parent that BackToParent restores after the claw lets go.
    /// </summary>
    public Transform container;
    private float hlTime;
    private float jumpDelay;



    public void Set(string i, string w, string g, Vector3 rPos, Texture tx, Transform c)
    {
        id = i;
        group = g;
        m_mesh = GetComponent<MeshRenderer>();
        m_rigidbody = GetComponent<Rigidbody>();
        m_box = GetComponent<BoxCollider>();

        m_mesh.material.mainTexture = tx;

        foreach (TextMesh txm in texts)
        {
            txm.text = w;
        }
        container = c;

        transform.position = rPos;
        gameObject.SetActive(true);
    }

    public void DisablePhysics()
    {
        m_rigidbody.isKinematic = true;
    }
    public void BackToParent()
    {
        transform.parent = container;
        m_rigidbody.isKinematic = false;
    }

    /// <summary>
    /// The default impulse of 2 is used after a wrong catch; random hops use 5.
    /// </summary>
    public void AddForce(float m = 2)
    {
        m_rigidbody.AddForce(Vector3.up * m,ForceMode.Impulse);
    }

    public void HideText()
    {
        m_box.sharedMaterial = null;
    }

    /// <summary>
    /// The claw calls this on each physics step its ray hits the character, so the yellow lasts
    /// until 0.1 s after the ray moves away.
    /// </summary>
    public void Highlight()
    {
        hlTime = Time.time + 0.1f;
        texts[0].color = Color.yellow;
    }


    private void FixedUpdate()
    {
        // Outside Moving nothing runs here, so the highlight is neither cleared nor can a hop
        // happen.
        if (Challenge_LIN_KIN_Machine_Words_1.instance.world.m_claw.clawStatus != Machine_Claw.ClawStatus.Moving) return;
        if (hlTime < Time.time)
        {
            texts[0].color = Color.white;

            // Random.Range(0, 100) with integers gives 0 to 99, so only 99 passes: a 1 in 100
            // chance per step, then at least 7 s before the next hop. The second roll picks the
            // jump sound for 51 to 99, which is 49 out of 100.
            if (jumpDelay < Time.time && Random.Range(0, 100) > 98 )
            {
                jumpDelay = Time.time + 7;

                if (Random.Range(0, 100) > 50)
                {
                    Challenge_LIN_KIN_Machine_Words_1.instance.PlayMonsterSoundJump();
                }
                else {
                    Challenge_LIN_KIN_Machine_Words_1.instance.PlayMonsterSoundHappy();
                }

                AddForce(5f);
            }
        }
    }

}
