using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StatusAppCaligrafia : MonoBehaviour
{
	private AndroidJavaObject currentActivity = null;
	private AndroidJavaObject launchIntent= null;

	private string android_bundleId = "com.welvelor.calligraphy";
	private string ios_urlScheme = "pleiqcx";
	private string ios_appName = "WelveLor - Caligrafía Interactiva";
	private string ios_appID = "YOUR_APP_STORE_ID";
	private int ios_openapp_wait_time = 3;
	
	// Check if App Caligrafia is installed on the device
    public bool HaveAppCaligrafiaInDevice()
    {
	    Debug.Log("<ui><cover><license> - HaveAppCaligrafiaInDevice()");
	    bool status = false;
    #if UNITY_ANDROID
	    AndroidJavaClass UnityPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
	    currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	    AndroidJavaObject  packManager= currentActivity.Call<AndroidJavaObject>("getPackageManager"); 
	    launchIntent = packManager.Call<AndroidJavaObject> ("getLaunchIntentForPackage", android_bundleId);
	    if(launchIntent != null)
	    {
		    status = true;
		    Debug.Log("<ui><cover><license> - HaveAppCaligrafiaInDevice() " + status.ToString());
	    } else
	    {
		    Debug.Log("<ui><cover><license> - HaveAppCaligrafiaInDevice() - App not found. dispose");
		    if(currentActivity != null) 
		    {
			    currentActivity.Dispose();
		    }
		    if(launchIntent != null)
		    {
			    launchIntent.Dispose();
		    }
	    }
	    UnityPlayer.Dispose();
	    packManager.Dispose();
    #endif
	    return status;
    }
    
    // if not is app installed, go to PlayStore or AppStore to download
    public void GoToStore()
    {
	    Debug.Log("<ui><cover><license> - Go to store");
    #if UNITY_ANDROID
	    Application.OpenURL("market://details?id="+android_bundleId);
    #elif UNITY_IOS
	    Application.OpenURL("itms-apps://itunes.apple.com/app/id" + ios_appID);
    #endif
    }
    
    // else go to AppCaligrafia
    public void GoToAppCaligrafia()
    {
	    Debug.Log("<ui><cover><license> - Go to app");
    #if UNITY_ANDROID
	    currentActivity.Call("startActivity",launchIntent);
	    currentActivity.Dispose();
	    launchIntent.Dispose();
	    #elif UNITY_IOS
	    StartCoroutine(TryOpenAppIOS());
	    Application.OpenURL(ios_urlScheme + "://?data=welvelor");
	    #endif
    }

    IEnumerator TryOpenAppIOS()
    {
	    yield return new WaitForSeconds(ios_openapp_wait_time);
	    GoToStore();
	    Application.Quit();  //quit app
    }
}
