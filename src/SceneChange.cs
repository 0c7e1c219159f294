/*
 * Loads the scene named NewLevel once delay seconds have passed after this object starts.
 */
using UnityEngine; 
using System.Collections;

public class SceneChange : MonoBehaviour {

    public float delay = 3f;
    public string NewLevel = "Scene";
    private IEnumerator coroutine;

    // Use this for initialization
    void Start () {
		StartCoroutine(LoadLevelAfterDelay());
	}

    IEnumerator LoadLevelAfterDelay()
    {
        // WaitForSeconds uses scaled time, so a timeScale of zero holds the load.
        yield return new WaitForSeconds(delay);
        UnityEngine.SceneManagement.SceneManager.LoadScene(NewLevel);
    }
    }
