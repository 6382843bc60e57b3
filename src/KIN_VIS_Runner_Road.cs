using UnityEngine;

/// <summary>
/// One road segment that is recycled: CreateRoad resets its scenery, coin and obstacles before
/// reuse.
/// </summary>
public class KIN_VIS_Runner_Road : MonoBehaviour {
	#region References
	public Challenge_KIN_VIS_Runner_Pets_1 mainScript;
	public Transform enviroments;
	public Transform obstacles;
	public GameObject instance;
	public GameObject currentCoin;
	private GameObject coinContainer;
	#endregion
	void Awake () {
		instance=this.gameObject;
		mainScript=Challenge_KIN_VIS_Runner_Pets_1.instance;
	}
	// Change the enviroment in the roads
	public void CreateRoad(){
		//Remove obstacles
		RemoveObstacles();
		//hide all enviroment objects
		foreach (Transform item in enviroments) {
			item.gameObject.SetActive(false);
		}
		string gName="empty";
		int rateProp=Random.Range(0,100);
		// About half the segments (values 51 to 99) get one random scenery object; the rest stay
		// empty.
		if(rateProp>50){
			//Chose enviroment
			Transform newEnvObject=enviroments.GetChild(Random.Range(0,enviroments.childCount));
			if(Random.Range(0,100)>50){
				//flip enviroment
				newEnvObject.localScale=new Vector3(-1,1,1);
			}
			gName="random_"+rateProp;
			newEnvObject.gameObject.SetActive(true);
		}

		if(currentCoin!=null){
			currentCoin.SetActive(false);
		}

		//rename object
		transform.name=gName;
	}
	//hide the road when reach the end
	public void HideRoad(){
		// A coin still visible when the segment is hidden means it was missed, which resets the
		// coin combo.
		if(currentCoin!=null &&  currentCoin.activeInHierarchy){
			mainScript.RestoreCoinCombo();
		}
		gameObject.SetActive(false);
	}
	
	//create a group of coins
	public void CreateCoins(GameObject coin){
		// Must run before ShowCoins, HideCoins or ShowPowerUp, which use currentCoin and
		// coinContainer.
		coinContainer=new GameObject("coins");
		coinContainer.transform.SetParent(this.transform);
		coinContainer.transform.localPosition=new Vector3(0.0f,0.5f,0.0f);

		currentCoin=Instantiate(coin,coinContainer.transform);
		currentCoin.transform.localPosition=Vector3.zero;
		currentCoin.SetActive(false);
	}
	//Show the container at selected X position
	public void ShowCoins(float xPos){
		currentCoin.transform.localPosition=new Vector3(xPos,0,0);
		currentCoin.SetActive(true);
	}
	//hide the container
	public void HideCoins(){
		currentCoin.SetActive(false);
	}
	//Remove all the obstacles
	private void RemoveObstacles(){
		foreach (Transform item in obstacles) {
			// Destroy takes effect at end of frame, so the old obstacles still exist until then.
			Destroy(item.gameObject);
		}
	}
	//add the new obstacle at selected X position
	public void AddObstacles(float xPos){
		RemoveObstacles();
		GameObject newObstacle=Instantiate(mainScript.PickObstacle().go,obstacles);
		// Matches on the clone name, which keeps the prefab name; a fence is placed centred and
		// hides the coin.
		if(newObstacle.name.Contains("fence")){
			//fence pos is 0
			newObstacle.transform.localPosition=new Vector3(0,0,0);
			newObstacle.transform.localRotation=Quaternion.Euler(0,0,0);
			HideCoins();
		}else{
			//rest of obstacles at selected xpos
			newObstacle.transform.localPosition=new Vector3(xPos,0,0);
			newObstacle.transform.localRotation=Quaternion.Euler(0,Random.Range(-90,90),0);
		}
	}
	public void ShowPowerUp(GameObject pw){
		GameObject newPowerUp=Instantiate(pw,coinContainer.transform);
		newPowerUp.transform.localPosition=Vector3.zero;
		// Placed at the coin position, then unparented so it stays in the world and is removed
		// after 15 seconds.
		newPowerUp.transform.SetParent(null);
		Destroy(newPowerUp,15);
		Clear();
	}
	//Clear all powerups and coins
	public void Clear(){
		RemoveObstacles();
		HideCoins();
	}
}
