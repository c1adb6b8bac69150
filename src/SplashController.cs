using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashController : MonoBehaviour {

    /// <summary>
    /// Must match a scene name in the build settings.
    /// </summary>
    public string homeSceneName = "Home";

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnSplashComplete()
    {
        // Called from outside, for example by an animation event, when the splash has finished.
        SceneManager.LoadScene(homeSceneName);
    }
}
