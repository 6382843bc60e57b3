/*
 * A chest toggles open and shut on each accepted touch, driving the Animator's status integer (1
 * open, 2 closed), bubbles and a sound. Two seconds after opening, a burst of emission_count
 * copies from the objects array is scheduled. Update then spawns them at emission_rate per second,
 * each flung by a Cover_LNN1_Chest_Object with its own physics sensor and scaled to objects_size.
 * canTouch blocks touches for 6 s after opening and 1.5 s after closing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Cover_LNN1_Chest : MonoBehaviour {
	// emission props
	public float emission_rate = 3.0f;  // [objects/sec]
	public int emission_count = 9;
	
	// objects props
	public float lifetime = 1.0f;  // [sec]
	[HideInInspector] public float force = 9.5f;
	public float cone_aperture = 5.0f;  // [degrees]
	public float objects_size = 0.1f;  // [m]
	
    public Animator anim;
    public GameObject[] objects;
	private float next_emit;  // internal counter
    public ParticleSystem expl;
    public List<ParticleSystem> bubbles;
    public AudioSource audioOpenChest;
    private bool canTouch=true;
    public Collider topCollider;
    public Collider bottomCollider;
	public PhysicsSensor sensorPrefab;
	public Collider objectLimiter;
    private int to_emit;  // number of objects to emit
	
	// Script internal
	private List<GameObject> objectsCreated;
    private int numObj=0;
    private bool open;

	void Update () {
		if (objects.Length == 0)
			return;

		// accumulate emit count
		next_emit += Time.deltaTime * emission_rate;
		int init_emit = (int)next_emit;  // int part of the float
		next_emit -= init_emit;  // keep only the float part

        for(int i=0; i<init_emit && to_emit >0; i++) {
            // create the object
            GameObject obj = Instantiate(objects[numObj]) as GameObject;
			// objectsCreated is null until DestroyOldObjects runs, and opening calls it before
			// to_emit is ever set.
			objectsCreated.Add (obj);
            numObj++;
			obj.transform.SetParent(this.gameObject.transform, true);

			// attach the expelling script
			Cover_LNN1_Chest_Object o = obj.AddComponent<Cover_LNN1_Chest_Object>();
			// attach the physics sensor
			o.sensor = Instantiate(sensorPrefab, Vector3.zero, Quaternion.identity, o.transform);
			o.cone_dir = transform.TransformVector(new Vector3(0,1,0));
			o.cone_aperture = cone_aperture;
			o.force = force * Random.Range(1.0f, 1.3f);
			o.lifetime = lifetime;
			o.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            o.limiter = objectLimiter;

			// resize the object to the desired dimension
			float radius = ComputeObjectRadius(obj);
			if (radius > 0.0f) {
				// Example: objects_size 0.1 and a radius of 0.5 give a uniform local scale of 0.2.
				obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f) * objects_size / radius;
			}
            to_emit--;
        }
	}

    void DestroyOldObjects(){
        if(objectsCreated != null){
			Debug.Log("<experience> - DestroyOldObjects() "+objectsCreated.Count);
			foreach (GameObject o in objectsCreated) {
				Debug.Log("<experience> - DESTROY "+o.name);
				o.GetComponent<Cover_LNN1_Chest_Object>().Eliminate();
			}
        }
		// A fresh list is made even on the first call, when there was nothing to destroy.
		objectsCreated = new List<GameObject>();
    }

    public void ActiveColliderChest(bool a){
        topCollider.enabled = a;
        bottomCollider.enabled = a;
    }

    public void TouchChest(){
        numObj = 0;
        if(canTouch){
            canTouch = false;

            if(!open){
                DestroyOldObjects();
                ActiveColliderChest(false);
                open = true;
                anim.SetInteger("status", 1);
                StartCoroutine(DoneCreation());
                PlayBubbles();
                audioOpenChest.Play();
            }else if(open){
                open = false;
                anim.SetInteger("status", 2);
                StartCoroutine(CloseChest());
                PlayBubbles();
                audioOpenChest.Play();
            }
        }
    }

    void PlayBubbles(){
        foreach(ParticleSystem b in bubbles){
            b.Play();
        }
    }

    IEnumerator CloseChest(){
        yield return new WaitForSeconds(1.5f);
        canTouch = true;
    }

    IEnumerator DoneCreation(){
        yield return new WaitForSeconds(2);
        // to_emit is set only if the chest is still open after the wait.
        if(open){
            if(expl != null){
                expl.Play();
            }
            to_emit = emission_count;
        }
        yield return new WaitForSeconds(4);
        ActiveColliderChest(true);
        canTouch = true;
    }
		
	/// <summary>
	/// Takes the largest value, over all renderers, of the distance from the object's position to a
	/// bounds centre plus the longest bounds side. With no renderer it returns 0 and the caller
	/// skips resizing.
	/// </summary>
	private float ComputeObjectRadius(GameObject ob) {
		float rad = 0f;
		Vector3 pos = ob.transform.position;
		// check for a mesh
		foreach(Renderer rend in ob.GetComponentsInChildren<Renderer>()){
			Vector3 size = rend.bounds.max - rend.bounds.min;
			float valore = (rend.bounds.center-pos).magnitude + Mathf.Max(size.x, Mathf.Max(size.y, size.z));
			if (valore > rad)
				rad = valore;
		}

		// check for a renderer
		Renderer r = ob.GetComponent<Renderer>();
		if (r != null) {
			Vector3 awesome = r.bounds.max - r.bounds.min;
			float valore = (r.bounds.center-pos).magnitude + Mathf.Max(awesome.x, Mathf.Max(awesome.y, awesome.z));
			if (valore > rad)
				rad = valore;
		}
		// if there's no mesh or renderer component, radius is set to 0.0f
		return rad;
	}
}
