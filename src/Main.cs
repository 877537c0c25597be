/*
 * Prepares the scene at startup. Awake detects the platform, then either parents BodySystem under
 * the marker in AR mode or otherwise destroys the marker, target and AR camera objects. Start then
 * initializes MainActivity and, in AR mode, enables the marker's tracking components.
 */
using UnityEngine;
using Vuforia;

public class Main : MonoBehaviour
{
    void Awake()
    {
        Platform.detectPlatform();
		AnatomyPlayerPrefs.checkFirstInit();

		if (Platform.AR())
		{
            GameObject.Find("BodySystem").transform.parent = GameObject.Find("marker2").transform;
            GameObject.Find("/UDT/UserDefinedTargetTemplate").transform.localScale = new Vector3(1f, 1f, 1f);
		}   
        else
        { 
            Destroy(GameObject.Find("marker2"));
            Destroy(GameObject.Find("UDT"));
            Destroy(GameObject.Find("ARCamera"));

            Destroy(GameObject.Find("BackgroundCamera(Clone)"));
        }
            
    }

    void Start()
    {
        AppPlayerPrefs.checkFirstInit();

        //Disable status bar
        DisableSystemUI.DisableNavUI();

		// AR is set to false on every start, whatever value checkFirstInit left.
		AppPlayerPrefs.AR = false;

		MainActivity.getInstance().init();

		if (Platform.AR())
		{
            GameObject.Find("marker2").GetComponent<ImageTargetBehaviour>().enabled = true;
			GameObject.Find("marker2").GetComponent<MyTrackableEventHandler>().enabled = true;
		}
    }
}
