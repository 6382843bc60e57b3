/*
 * Shows the chosen Calbenix model on a Vuforia drawing target while its marker is tracked, and
 * hides it when tracking is lost, switching the AR controller's mask object the opposite way.
 * Start registers the handler. Each found event reads the slug chosen on the coloring screen and
 * replaces the model only when that slug differs from the last one used.
 */
using UnityEngine;
using Vuforia;

public class CalbenixColoringMarkerBehaviour : MonoBehaviour, ITrackableEventHandler {
	#region Public Variables
	public DrawingTarget drawingTarget;
	#endregion

	#region Private Variables
	private string lastSlug = "";
	private GameObject ob;  //Objeto
	#endregion

	#region ITrackableEventHandler implementation
	public Challenge_VIS_NAT_3D_Coloring_1 mainScript;
	public void OnTrackableStateChanged( TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus ) {
		if( newStatus == TrackableBehaviour.Status.DETECTED ||
			newStatus == TrackableBehaviour.Status.TRACKED ||
			newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED )
		{
			if( PleIQARController.maskTargetAux ){
				PleIQARController.maskTargetAux.SetActive(false);
			}
			string g = Challenge_VIS_NAT_3D_Coloring_1.objectSelected;

			// Only one model lives under the target, because the old one is destroyed before the
			// new slug's prefab is instantiated.
			if( lastSlug != g ){
				if (ob != null) {
					Destroy( ob );
				}
				// Model names are built as "Models/CALBENIX_" plus the selected slug.
				ob = Instantiate( mainScript.vfs.Get<GameObject>( "Models/CALBENIX_" + g ), drawingTarget.transform );
				drawingTarget.SetObject( ob );
				lastSlug = g;
			}

			if( ob != null ){
				drawingTarget.EnableObject();
			}
		}else{
			if( PleIQARController.maskTargetAux ){
				PleIQARController.maskTargetAux.SetActive(true);
			}
			if( ob != null ){
				drawingTarget.DisableObject();
			}
		}
	}
	#endregion

	#region MonoBehaviour Methods
	void Start() {
		var trackableBehaviour = GetComponent<TrackableBehaviour>();
		trackableBehaviour.RegisterTrackableEventHandler( this );

	}
	#endregion
}
