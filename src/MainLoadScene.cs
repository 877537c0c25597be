/*
 * Shows a loading screen while BsggScene loads asynchronously, updating a percentage and a system
 * label each frame, and keeps the GAv3 and CommonData objects alive across the scene change.
 */
using UnityEngine;
using System.Collections;

public class MainLoadScene : MonoBehaviour
{
    LoadingScreenAppGUI loading_GUI;
    UILabel SystemLoaded;
    UITexture backgroundTexture;

    int progress;

    void Awake()
    {
        loading_GUI = GameObject.Find("LoadingScreenAppGUI").GetComponent<LoadingScreenAppGUI>();

        SystemLoaded = GameObject.Find("LoadSystem").GetComponent<UILabel>();
        backgroundTexture = GameObject.Find("backgroundTexture").GetComponent<UITexture>();
    }

    void Start()
    {
        loading_GUI.show();

        StartCoroutine(LoadScene()); //Load next scene

        // StartCoroutine returns at the coroutine's first yield, so both objects are marked during
        // this same Start call.
        DontDestroyOnLoad(GameObject.Find("GAv3"));
        DontDestroyOnLoad(GameObject.Find("CommonData"));
    }

    IEnumerator LoadScene()
    {
        AsyncOperation async = Application.LoadLevelAsync("BsggScene");
        while (!async.isDone)
        {
            yield return new WaitForEndOfFrame();

            // async.progress runs from 0 to 1, so 0.456 becomes 45. The second clamp caps the
            // value at 99, so 100% is never shown while loading.
            progress = Mathf.Clamp((int)(async.progress * 100), 0, 100);
            progress = Mathf.Clamp(progress, 0, 99);

            loading_GUI.loading_text.text = Language.Get("loading_screen1", "Anatomy_General") + " " + progress.ToString() + "%";

            // The label follows progress bands: below 20 digestive, 20–29 nervous, 30–39
            // respiratory, 40–59 excretory, 60–69 circulatory, 70–79 locomotor and 80–89 muscular.
            // From 90 on the label is not updated and keeps its last text.
            if (progress < 20)
                SystemLoaded.text = Language.Get("titleDigestiveSystem", "Anatomy_General") + " " + Language.Get("loading_screen2", "Anatomy_General");
            else if (progress < 30)
                SystemLoaded.text = Language.Get("titleNervousSystem", "Anatomy_General") + " " + Language.Get("loading_screen2", "Anatomy_General");
            else if (progress < 40)
                SystemLoaded.text = Language.Get("titleRespiratorySystem", "Anatomy_General") + " " + Language.Get("loading_screen2", "Anatomy_General");
            else if (progress < 60)
                SystemLoaded.text = Language.Get("titleExcretorSystem", "Anatomy_General") + " " + Language.Get("loading_screen2", "Anatomy_General");
            else if (progress < 70)
                SystemLoaded.text = Language.Get("titleCirculatorySystem", "Anatomy_General") + " " + Language.Get("loading_screen2", "Anatomy_General");
            else if (progress < 80)
                SystemLoaded.text = Language.Get("titleLocomotorSystem", "Anatomy_General") + " " + Language.Get("loading_screen2", "Anatomy_General");
            else if (progress < 90)
                SystemLoaded.text = Language.Get("titleMuscularSystem", "Anatomy_General") + " " + Language.Get("loading_screen2", "Anatomy_General");

            yield return new WaitForEndOfFrame();
            yield return null;
        }
    }
}
