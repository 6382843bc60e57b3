using System.Collections; 
using System.Collections.Generic; 
using UnityEngine;

/// <summary>
/// Attached at runtime to each grid cell; grows in once an object sits inside, pulses when tapped
/// and speaks its count.
/// </summary>
public class NumberBox: MonoBehaviour { //It Is necessary the Script for interaction
	bool inTop = false, showed = false, boxFilled = false, clicked = false; // The number is showed or not and this is neccesary for animations
		
	const float nlifetime = 1f;
	float lifetime;
	float oScale;
	[HideInInspector] public Number numberScript;	// Each NUmberBox has the reference to this script
	[HideInInspector] public bool counted = false; // This parameter is to count the objects we'll see, in the matrix
	[HideInInspector] AudioSource audioNumber; // We need to create the source for these audios
	[HideInInspector] public GameObject circle; // Each NumberBox can has a circle

	void Start () { 
		oScale = transform.localScale.x;
		transform.localScale = Vector3.zero;
		lifetime = nlifetime;
	}

	void Update () {
		// A cell counts as filled once exactly one child exists, which is the object placed by
		// SetObjectInBox.
		if (gameObject.transform.childCount == 1) {
			boxFilled = true;
		}
		if (!showed && boxFilled) { //The object is in Cube but They are not showed 
			// Grows by a tenth of the target scale each frame, so about eleven frames from zero
			// until it passes oScale.
			if (transform.localScale.x <= oScale) {
				transform.localScale += new Vector3 (oScale, oScale, oScale) * 0.1f;
			} else {
				showed = true;
			}
		}
		//At this moment i need to Change the position and add the text to counting columns zero
		if (clicked && showed) {
			// Lifetime 1 minus 0.3 per frame goes negative on the fourth frame, so the pulse grows
			// for four frames, then shrinks back to oScale.
			lifetime -= 0.3f; //This decreses the lifetime of the circle and is the trigger for the change between state up and down
			if (lifetime < 0) {
				inTop = true;
			}
			if (inTop) {
				transform.localScale -= new Vector3 (oScale, oScale, oScale) * 0.05f;
				if (transform.localScale.x <= oScale) {
					clicked = false;
					inTop = false;
					lifetime = nlifetime;
					transform.localScale = new Vector3(oScale, oScale, oScale);
				}
			} else {
				transform.localScale += new Vector3 (oScale, oScale, oScale) * 0.05f;
			}
		}
	}

	void OnMouseDown() { //Here we found the action
		// Taken at tap time so the pulse returns to the scale the cell had when touched, not the
		// Start value.
		oScale = transform.localScale.x;

		if (!audioNumber) {
			audioNumber = base.gameObject.GetComponent<AudioSource> (); //We need the audioSource to play the number
		}
		TouchNumberBoxCX();
	}

	void TouchNumberBoxCX() { //Here we do the touch for the number
		clicked = true;
		// A finished count is cleared on the next tap: old check marks go first, then this tap
		// starts counting at one.
		if (numberScript.completedCountObjects) {
			numberScript.ResetCountObjectsDestroy(); // we can reset the numeraciĆ³n or count
		}
		// A cell already counted only replays its clip, so the same object is never counted twice
		// in one round.
		if (!counted) {//importantisimo para que no cuente el mismo tocado mas de una vez
			counted = true;
			// counterTouch starts at 1, and GetAudioClipNumber subtracts one, so the first tap
			// plays the first prepared clip.
			audioNumber.clip = numberScript.GetAudioClipNumber (numberScript.counterTouch); // We get the clip of the audio number 
			audioNumber.Play ();
			numberScript.counterTouch++;//here everytime that we touch we increment the number
			numberScript.currentObjectTouched++;
			numberScript.ReviewCountObjects ();
			// numberScript was already used above, so only the first branch can run here.
			if (numberScript != null) {
				numberScript.currentCountPosY += 0.001f;//This is the posY porperty
			} else {
				numberScript.currentCountPosY = 0.2f;
			}
			Debug.Log ("<counter> " + numberScript.currentCountPosY);
			//Here i"m going to create the Circle green and apply the method of touch
			if (circle == null) {
				circle = Instantiate (numberScript.greenCircle) as GameObject;
				circle.transform.SetParent (gameObject.transform, false);
				circle.transform.localPosition = new Vector3 (0, numberScript.currentCountPosY, 0);
			}
			//check if it's the end of the conteo based on the number (boxes)
			if (numberScript.completedCountObjects) {
				numberScript.ResetCountObjects (); // we can reset the numeraciĆ³n or count true
			}	
		} else {
			audioNumber.Play ();
		}
	}
}

/// <summary>
/// A number card: lays out numObjects cells in rows and columns, fills them one by one with a
/// random object type and counts taps.
/// </summary>
public class Number: Letter {	
	internal bool _ready = false;
	//this array contains the established names of the objects thar are in the matrix Dolphin, Guitar, Turtle, yetti, jaguar, basket ball, airplane, American Foot Ball, home, Fore foot ball
	public string[] nameObjects;
	public GameObject[] boxes;
	/// <summary>
	/// numRow × numColumn must be at least numObjects; spare slots come out of the first row only.
	/// </summary>
	public int numRow, numColumn, numObjects;
	public int number;
	GameObject matrix; // this bariable contains the gameObject for calc the position of each
	int remainingObjects;// this is used to assgn the object randomly
	int boxsNeedy, boxsEmpty; // this is used to fill the empty boxes if the column of the matrix is bigger than numberObjects
	float posBoxX, posRowZ;	//This parameter is the position of each box and each row
	int n = -1;
	/// <summary>
	/// second is the delay for the next coroutine and grows by INTERVAL_OBJECT per cell queued.
	/// </summary>
	float second = 1, INTERVAL_OBJECT = 1; //to manipulate the interval of time between an object and the next
	bool remaingboxes = false, firtsRow = true; // This parameter is to break the couroutines o estimulate the corrotinne loop
	int itemSelected = 0, iteration = 0, iterToLauch = 0; // This parameter is the index of element selected of the list nameObjects, where iteartion is to control the first trackable and second trackable, the iterToLauch is the  
	int lastObject = 0; 
	bool previouslyTracked = false;
	[HideInInspector] public int counterTouch = 1; //this represent the value for that touch 
	[HideInInspector] public int currentObjectTouched = 0; // this is to count all touches from each box
	public bool completedCountObjects = false;

	List<NumberBox> boxesInMatrix; // this is the list of all NumberBox, no add to the Builder
	public float currentCountPosY;
	float sB;

	int lastNumber = -1;

	public List<AudioClip> audiosNumbers;
	public GameObject greenCircle;
	public void ReviewCountObjects() {
		// Equality only: a count above numObjects never marks the round complete.
		if (currentObjectTouched == numObjects) {
			completedCountObjects = true;
		} else {
			completedCountObjects = false;
		}
	}


	public void ResetCountObjects() { //This method reset the counting of numbers
		currentObjectTouched = 0;
		counterTouch = 1;
		//We need to update all the booleans of all the boxes when the proces of counting is done
		foreach (var b in boxesInMatrix) {
			b.counted = false;
		}
	}

	public void ResetCountObjectsDestroy() { // Reset al the circle destroying them because the post process is done
		foreach (var b in boxesInMatrix) {
			if (b.circle) {
				Destroy(b.circle);
				b.circle = null;
			}
		}
	}
	 
	//The Coroutine to show all objects are fired depending of the parameter PleIQTrackableEventHandleR and also when 
	//After lost the trackable, this should create the matrix again
	public void CheckStatusCounting() {
		// Ignored until _ready is set, so tracking events before setup do nothing.
		if (!_ready) {
			//We need to wait the the experience is instantiate and ready for Numbers
			return;
		}
		if (PleIQDataTrackable.trackableLost) {
			previouslyTracked = true;
		}
		// Resumes filling only when the same card is found again after being lost, and only if
		// cells were still left to fill.
		if (PleIQTrackableEventHandler.isTracking && previouslyTracked && PleIQDataTrackable.lastTrackable == PleIQDataTrackable.trackableFound) {
			// Bumping iteration makes older coroutines, which compare against their own iter, skip
			// their cell.
			iteration++;
			//This parameters should work to ensure do not coincidence the fire of the couroutine with the latest trackable
			Debug.Log ("<box><experience> - CheckStatusCounting() - NEW ITERATION "+PleIQDataTrackable.lastTrackable+" "+PleIQDataTrackable.trackableFound+" "+number+" "+remaingboxes.ToString()+" "+previouslyTracked.ToString()+" "+PleIQTrackableEventHandler.isTracking.ToString());
			if (remaingboxes && previouslyTracked && PleIQTrackableEventHandler.isTracking) { //This remaingboxes is the break of coorutine loop
				previouslyTracked = false;
				second = 1;
				// For example, with lastObject 3 filling restarts at cell 4, one second after the
				// resume.
				FillMatrix (lastObject+1);//we need to add 1, because last object means the index of the last, but we need the NEXT
			}
		}
	} 

	public void SetInfoNumber(string num, int numObjects, int numRows, int numColumns) {
		cha = num;
		// Must run before numObjects is assigned; the word id uses the card text, e.g. "number_7".
		SetExperience ("number_"+num, TYPE_EXP.NUMBER, WORD_FROM.TEXT_WORD);
		this.numObjects = numObjects;
		numRow = numRows;
		numColumn = numColumns;
		currentObjectTouched = 0; // This is for objects touched and plus one number added with the numeration
		PrepareGreenCircle();
		PrepareAudioNumbers(numObjects);
		// The argument is the object count, which picks the object pool; n = 0 uses a single pool
		// entry with no model.
		SetObjectByNumber (numObjects); // We need to set the Y position deoending of the height of object
	}
		
	public void SetObjectByNumber(int n) {
		currentCountPosY = 0.2f;
		if (n == 0) {
			nameObjects = new string[] { "number_zero_dust_experience" };
		} else if (n == 1) {
			nameObjects = new string[] { "Elephant", "Home", "Flower", "Guitar", "Dolphin", "Turtle", "Yeti"};
		} else if (n == 2 || n == 3) {
			nameObjects = new string[] { "Elephant", "Home", "Flower", "Guitar", "Dolphin"};
		} else if (n == 4 || n == 5 || n == 6) {
			nameObjects = new string[] { "Dolphin", "Guitar", "Flower", "Ball", "Jaguar", "Airplane" };
		} else if (n == 7 || n == 8 || n == 9) {
			nameObjects = new string[] { "Jaguar", "Airplane", "Dolphin", "Ball", "Flower" };
		} else {
			nameObjects = new string[] { "Jaguar", "Airplane", "Dolphin", "Ball" };
		}
	}

	//This is to get to Experience the object with the matrix defined before
	public GameObject GetBoxes(int n = -1) {
		// A fresh list on every call, so reset methods only touch cells of the latest matrix.
		boxesInMatrix = new List<NumberBox>();//Remember every instance of Numbber has this list and reset each other
		counterTouch = 1; //reset the value for the next object instantiated
		//We need to avoid the same object in the same string arrat
		if (lastNumber != n) {
			Challenge.DisorderStringOptions (nameObjects);
			lastNumber = n;
			itemSelected = 0;		
		} else {
			itemSelected++;
			if (itemSelected >= nameObjects.Length) {
				itemSelected = 0;
			}
		}
		// Cells beyond numObjects are never created, since the first row is shortened by
		// boxsEmpty.
		boxes = new GameObject[numObjects];
		remainingObjects = 0;
		matrix = new GameObject("Matrix");
		//We need to create the HUB, and make a its position like a father for all boxes
		GameObject goHB = Instantiate (GetPrefab ("Cube In All/Hub_Base_Number_Experience","EX")) as GameObject;
		SetSizeHub (goHB, n);
		if (PleIQDataTrackable.needBackButtonHub) { //You should need tyhe back button when the # of objects is bigger than 8, I set a prameter in DataController to set true when #>8
			GameObject goHBack = Instantiate (GetPrefab ("Cube In All/Hub_Button_Back","EX")) as GameObject;
			SetSizeButtonBackHub (goHBack);
		}
		// Also sets boxsNeedy for this row; the first call shortens the first row when the grid is
		// not full.
		posBoxX = SetInitialPositionX (n);
		posRowZ = SetInitialRowPositionZ (n);
		for (int r = 1; r <= numRow; r++) {
			//this is to create all the positions according with number of rows
			GameObject Row = new GameObject ("Row " + r);
			SetPosition (Row, 0, 0, posRowZ);
			SetParent (Row, matrix, false);
			//2 for loops for assign the position and instantiate all the boxes to each row
			for (int i = 1; i <= boxsNeedy; i++) {
				GameObject b = new GameObject(); //Brand new box
				b.name = "Box " + i;
				boxesInMatrix.Add(b.AddComponent<NumberBox> ());
				// Larger counts use smaller cells and tighter spacing so the grid keeps its
				// footprint.
				if (n >= 0 && n <= 4) {
					sB = 1;
				} else if (n >= 13) {
					sB = 0.4f;
				} else {
					sB = 0.6f;
				}
				SetScale (b, sB, sB, sB);
				SetPosition (b, posBoxX, 0, 0);
				SetParent (b, Row, false);
				AddAudioSources (b, 1);
				sounds = GetComponents<AudioSource> (); //We need to save all audios to set the mixer
				SetAudioMixers (sounds, "Experience", "Character");
				if (boxes.Length > remainingObjects) {
					boxes [remainingObjects] = b;//so I save all boxes in an array
					remainingObjects++;
				}
				//here I should increment the row position		
				if (n >= 5 && n <= 12) {
					posBoxX += 0.6f;
				} else if (n >= 13) {
					posBoxX += 0.4f;
				} else {
					posBoxX ++;
				}
			}
			// Called again per row, which also recomputes boxsNeedy for the next row to a full
			// numColumn.
			posBoxX = SetInitialPositionX (n);
			if (n >= 5 && n <= 9) {
				posRowZ += 0.6f;
			} else if (n >= 10 && n <= 16) {
				posRowZ += 0.5f;
			} else if (n >= 17) {
				posRowZ += 0.4f;
			} else {
				posRowZ ++;
			}
		}
		// INTERVAL_OBJECT is zero here, so every cell in the first fill starts together with no
		// wait.
		INTERVAL_OBJECT = 0;
		second = 0;
		FillMatrix (0);
		return matrix;
	}
		
	void SetSizeHub(GameObject hB, int n) {
		SetParent (hB, matrix, false);
		SetPosition (hB, 0, 0, 0);
		SetScale (hB, 0.7f, 0.7f, 0.7f);
	}

	void SetSizeButtonBackHub(GameObject hB) {
		SetParent (hB, matrix, false);
		SetPosition (hB, 1, 0, -0.8f);
		SetScale (hB, 0.4f, 0.4f, 0.4f);
	}
	 
	//We need to fill each box when the trackable is recognized
	void FillMatrix(int num) {
		for (int j = num; j < numObjects; j++) {
			// Each coroutine carries the current iterToLauch, which matches iteration until the
			// card is found again.
			StartCoroutine (AddObjectInBox (second, j, iterToLauch));
			second += INTERVAL_OBJECT;
		}
		// Keeps iterToLauch in step with iteration, so only coroutines from the latest fill place
		// objects.
		iterToLauch++; // Increment this parameter means just increment the iteration fo new coroutines because new trackable was recognized
	}
		
	IEnumerator AddObjectInBox(float secondObj, int i, int iter) {
		AsyncExperienceLoader aal = GetComponentInParent<AsyncExperienceLoader> ();
		if (i != 0) {
			yield return new WaitForSeconds (secondObj); 
		} else {
			yield return new WaitForSeconds (0); 
		}
		bool trackableFN = false;
		if (!string.IsNullOrEmpty (PleIQDataTrackable.trackableFound)) {
			// The card is matched by name; numbers above zero check "number_" plus numObjects, so
			// "number_1" also matches "number_12".
			if (number == 0 && PleIQDataTrackable.trackableFound.Contains ("number_0")) {
				trackableFN = true;
			} else if (PleIQDataTrackable.trackableFound.Contains ("number_"+numObjects.ToString())) {
				trackableFN = true;
			}
		}
		if (PleIQTrackableEventHandler.isTracking && trackableFN) {//I add this bool only to avoid the repetition of image
			if (iteration == iter) { //if a two trackable are appear during the time in which the coroutine is working, the iteration is updated and this coroutine should stop
				GameObject go = null;
				if (i <= boxes.Length - 1) {
					go = boxes [i];
				}
				if (go != null) {
					//We agregate the BOX script that have each reference to this number script
					NumberBox b = go.GetComponent<NumberBox> ();
					if (b != null) {b.numberScript = this;}
					SetObjectInBox (nameObjects[itemSelected], go);
					lastObject = i;
					// The last cell ends filling and plays the object name; a lone object uses its
					// singular clip and several use the "_s" clip.
					if (i != numObjects - 1) {
						remaingboxes = true; //this is to break the coroutines when the number of boxes are fill
					} else {
						remaingboxes = false; // Here I set the break (exit from loop of coroutine)
						yield return new WaitForSeconds (0);
						if (matrix != null) {
							AddAudioSources (matrix, 1);
							AudioSource aMatrix = matrix.GetComponent<AudioSource> ();
							//We need to asses a specific name, because to say "todos"
							if (DataController.instance.IsNormalMode ()) {
								if (numObjects == 1) {
									aMatrix.clip = null;
									if (!nameObjects[itemSelected].Equals("number_zero_dust_experience")) {
										aMatrix.clip = aal.bank.GetAsset<AudioClip>(DataController.lang + "/" + nameObjects [itemSelected].ToLower());
									}
								} else {
									string s = "";
									Debug.Log ("<box><experience> - "+nameObjects [itemSelected].ToLower ()+"[_s]"+s);
									aMatrix.clip = aal.bank.GetAsset<AudioClip>(DataController.lang + "/" + nameObjects [itemSelected].ToLower () + "_s");
								}
								if (aMatrix != null) {
									SetAudioMixer (aMatrix, "Experience", "Character");
									aMatrix.PlayDelayed (0.7f);
								}
							}
						}
					}
				}
			} else {
				Debug.Log ("<box><experience> - "+iteration+" != "+iter);
			}
		}
	}

	void SetObjectInBox(string name, GameObject box) {
		GameObject go = null, sha;
		AsyncExperienceLoader aal = GetComponentInParent<AsyncExperienceLoader> ();
		sha = Instantiate (GetPrefab ("Cube In All/Companion_Shadow","EX")) as GameObject;
		switch (name) {
		case "number_zero_dust_experience":
			break;
		case "Airplane":
			go = Instantiate (aal.bank.GetAsset<GameObject> ("/Objects/airplane")) as GameObject;
			SetScale (go, 0.7f, 0.7f, 0.7f);
			SetRotation (box, 0, SetSpecialRotation (0), 0);
			AddSphereCollider (box, 0.35f, 0f, 0.5f, 0);
			GameObject c = new GameObject ("Container");
			SetParent (go, c, false);
			SetParent (c, box, false);
			SetPosition (c, 0, 0.6f, 0);
			SetParent (sha, c, false);
			SetScale (sha, 0.5f, 0.5f, 0.5f);
			SetPosition (sha, 0, -0.35f, 0);
			break;
		case "Ball":
			// n is a field, so the ball kind is chosen once and reused for every cell of this and
			// later matrices.
			if (n == -1){ 
				n = Random.Range (0,3);
			}
			go = null;
			switch (n) {
			case 0:
				go = Instantiate (aal.bank.GetAsset<GameObject> ("/Objects/ball_basketball")) as GameObject;
				SetScale (go, 0.3f, 0.3f, 0.3f);
				break;
			case 1:
				go = Instantiate (aal.bank.GetAsset<GameObject> ("/Objects/ball_football")) as GameObject;
				SetScale (go, 0.3f, 0.3f, 0.3f);
				break;
			case 2:
				go = Instantiate (aal.bank.GetAsset<GameObject> ("/Objects/ball_american")) as GameObject;
				SetScale (go, 0.25f, 0.25f, 0.25f);
				break;
			}
			// A missing case would leave go null here, but Random.Range(0,3) only yields 0 to 2.
			Destroy (go.GetComponent<Rigidbody> ());
			SetPosition (go, 0, 0.5f, 0);
			SetRotation (go, SetSpecialRotation(0), SetSpecialRotation(0), SetSpecialRotation(0));
			SetParent (go, box, false);
			AddSphereCollider (box, 0.35f, 0, 0.5f, 0);
			SetScale (sha, 1.4f, 1.4f, 1.4f);
			GameObject oa = new GameObject ("Shadow Aux");
			SetParent (sha, oa, false);
			SetParent (oa, go, false);
			// The extra parent keeps the shadow aligned to the cell while the ball itself is spun.
			oa.transform.rotation = box.transform.rotation;
			switch (n) {
			case 0:
				sha.transform.localPosition = new Vector3 (0,-1.1f,0);
				break;
			case 1:
				sha.transform.localPosition = new Vector3 (0,-1.1f,0);
				break;
			case 2:
				sha.transform.localPosition = new Vector3 (0,-1.1f,0);
				break;
			}
			break;
		case "Dolphin":
			go = Instantiate (aal.bank.GetAsset<GameObject> ("/Objects/dolphin")) as GameObject;
			SetPosition (go, 0, 0.7f, 0);
			SetScale (go, 3f, 3f, 3f);
			SetParent (go, box, false);
			SetRotation (box, 0, SetSpecialRotation(180), 0);
			AddCapsuleCollider (box, new Vector3 (0, 0.57f, -0.15f), 0.2f, 0.9f,1);
			SetParent (sha, go, false);
			SetScale (sha, 0.2f, 0.2f, 0.2f);
			SetPosition (sha, 0, -0.17f, 0);
			break;
		case "Elephant":
			go = Instantiate (aal.bank.GetAsset<GameObject> ("/Objects/elephant")) as GameObject;
			SetPosition (go, 0, 0.14f, 0);
			SetScale (go, 3.2f, 3.2f, 3.2f);
			SetParent (go, box, false);
			SetRotation (box, 0, SetSpecialRotation(180), 0);
			AddSphereCollider (box, 0.4f, 0.14f, 0.3f, 0);
			break;
		case "Flower":
			go = Instantiate (aal.bank.GetAsset<GameObject> ("/Objects/flower")) as GameObject;
			SetPosition (go, 0, 0.14f, 0);
			SetScale (go, 0.15f, 0.15f, 0.15f);
			SetParent (go, box, false);
			SetRotation (box, 0, SetSpecialRotation(0), 0);
			AddCapsuleCollider (box, new Vector3 (0, 0.44f, -0.1f), 0.2f, 0.9f,1);
			break;
		case "Home":
			go = Instantiate (aal.bank.GetAsset<GameObject> ("/Objects/home")) as GameObject;
			SetPosition (go, 0, 0.13f, 0);
			SetScale (go, 0.4f, 0.4f, 0.4f);
			SetParent (go, box, false);
			SetRotation (box, 0, SetSpecialRotation(180), 0);
			AddBoxCollider (box, 0.5f, 0.37f, 0.5f);
			break;
		case "Guitar":
			go = new GameObject ("Guitar");
			GameObject g = Instantiate (aal.bank.GetAsset<GameObject> ("/Objects/guitar_ar")) as GameObject;
			SetParent (g, go, false);
			SetScale (go, 0.2f, 0.2f, 0.2f);
			SetRotation (go, 0, 180, 0);
			SetParent (go, box, false);
			AddSphereCollider (box, 0.3f, 0, 0.3f, 0);
			break;
		case "Jaguar":
			go = Instantiate (aal.bank.GetAsset<GameObject> ("/Objects/jaguar")) as GameObject;
			SetPosition (go, 0, 0.3f, 0);
			SetScale (go, 2.5f, 2.5f, 2.5f);
			SetParent (go, box, false);
			SetRotation (box, 0, SetSpecialRotation(0), 0);
			AddCapsuleCollider (box, new Vector3 (0, 0.4f, 0), 0.2f, 0.9f,1);
			SetParent (sha, go, false);
			SetScale (sha, 0.2f, 0.2f, 0.2f);
			SetPosition (sha, 0, 0, 0);
			break;
		case "Turtle":
			go = Instantiate (aal.bank.GetAsset<GameObject> ("/Objects/turtle_ar")) as GameObject;
			SetPosition (go, 0, -0.65f, 0);
			SetScale (go, 1.3f, 1.3f, 1.3f);
			SetParent (go, box, false);
			SetRotation (go, 0, SetSpecialRotation(180), 0);
			AddSphereCollider (box, 0.5f, 0, 0.5f, 0);
			SetParent (sha, go, false);
			SetScale (sha, 0.2f, 0.2f, 0.2f);
			SetPosition (sha, 0, -0.17f, 0);
			break;
		case "Yeti":
			go = Instantiate (aal.bank.GetAsset<GameObject> ("/Objects/yeti")) as GameObject;
			SetPosition (go, 0, 0, 0);
			SetRotation (go, 0, SetSpecialRotation(180), 0);
			SetScale (go, 0.18f, 0.18f, 0.18f);
			SetParent (go, box, false);
			AddSphereCollider (box, 0.6f, 0, 0.5f, 0);
			break;
		}
	}

	//This pair of methods is for position the matrix that contains the boxes and in the builder everything is in original position 0 0 0

	public float SetInitialPositionX(int n) {
		float x = 0;
		if (isMatrixNotSquare (numObjects) && firtsRow) {
			// Example: 7 objects on a 3×3 grid leave 2 empty slots, so the first row gets 1 cell
			// and the rest get 3.
			boxsEmpty = numColumn * numRow - numObjects; //if isMatrix is false then this should be the normal boxsNeedy
			boxsNeedy = numColumn - boxsEmpty;
			firtsRow = false;
		} else {
			boxsNeedy = numColumn;
		}
		//We fill the boxs Empty at the middle of the First Row from the left not from the rigth (important)
		switch (boxsNeedy) {
		case 1:
			x = 0f;
			break;
		case 2:
			x = -0.5f;
			break;
		// With 3 cells, x = -1 gives positions -1, 0, 1 around the centre.
		case 3:
			x = -1;
			break;
		case 4:
			x = -1.5f;
			break;
		case 5:
			x = -2;
			break;
		case 6:
			x = -2.5f;
			break;
		}
		if (n >= 5 && n <= 9) {
			return x / 1.8f;
		} else if (n >= 10 && n <= 12) {
			return x / 2f;
		} else if (n >= 13) {
			return x / 2.7f;
		} else {
			return x;
		}
	}
		
	public float SetInitialRowPositionZ(int n) {
		float x = 0;
		// Same centring for rows along Z; more than six rows, or zero, gives 0.
		switch (numRow) {
		case 1:
			x = 0f;
			break;
		case 2:
			x = -0.5f;
			break;
		case 3:
			x = -1;
			break;
		case 4:
			x = -1.5f;
			break;
		case 5:
			x = -2;
			break;
		case 6:
			x = -2.5f;
			break;
		}
		if (n >= 5 && n <= 9) {
			return x / 1.8f;
		} else if (n >= 10 && n <= 16) {
			return x / 1.9f;
		} else if (n >= 17) {
			return x / 2.2f;
		} else {
			return x;
		}
	}
		
	private float SetSpecialRotation(int num) {
		int sign;
		// Half of draws turn left, a quarter right and a quarter keep the base angle; the turn is
		// 15 to 49 degrees.
		int n = Random.Range (0, 4);// 0,2 more probability
		if (n == 1) {
			sign = 1;
		} else if (n == 0 || n == 2) {
			sign = -1;
		} else {
			return num;
		}
		return num + sign * Random.Range (15, 50);
	}

	/// <summary>
	/// True for counts that cannot fill their grid, so the first row must be shortened.
	/// </summary>
	public bool isMatrixNotSquare(int n) {
		switch (n) {
		case 3:
		case 5:
		case 7:
		case 8:
		case 10: 
		case 11:
		case 13:
		case 14:
		case 15:
		case 17:
		case 18:
		case 19:
			return true;
		}
		return false;
	}

	public void ChangeLanguageSoundsNumber(GameObject exp) {
		PrepareAudioNumbers(numObjects);
		for (int i = 0; i < numObjects; i++) {
			// Relabels counting audio with clip i+1 per cell after a language change; boxes must
			// hold numObjects cells.
			boxes [i].GetComponent<AudioSource> ().clip = GetAudioClipTeacherNumber ((i+1).ToString());
		}
	}

	public AudioClip GetAudioClipNumber() {
		return GetAudioClipTeacherNumber (counterTouch.ToString());
	}

	void PrepareAudioNumbers(int nn) {
		audiosNumbers = new List<AudioClip> ();
		for (int i = 1; i <= nn;i++) {
			audiosNumbers.Add (GetAudioClipTeacherNumber (i.ToString()));
		}
	}

	public AudioClip GetAudioClipNumber(int n) {
		// Turns the 1-based count into a list index; counts below 1 throw, counts past the list
		// return null.
		n--;
		if (audiosNumbers != null && n < audiosNumbers.Count) {
			return audiosNumbers [n];
		} else {
			return null;
		}
	}

	void PrepareGreenCircle() {
		greenCircle = Resources.Load ("Prefabs/Challenges/C4/circular_green_check") as GameObject;
	}

}
