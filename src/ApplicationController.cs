using UnityEngine;
using UnityEngine.SceneManagement;
public class ApplicationController : MonoBehaviour {
	public KeyCode ApplicationExitKey;
	public KeyCode ApplicationResetKey;
	
	private string loadedScene;
	
	private void OnEnable () {
		loadedScene = SceneManager.GetActiveScene().name;
	}
	
	private void Update () {
		// Reset is checked first, so pressing both keys in one frame reloads rather than quits.
		if (Input.GetKeyDown(ApplicationResetKey)) {
			SceneManager.LoadScene(loadedScene);
		}
		else if (Input.GetKeyDown(ApplicationExitKey)) {
			Application.Quit();
		}
	}
}
