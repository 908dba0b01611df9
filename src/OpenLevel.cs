/*
 * Loads the scene with the given name, for use from UI events.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OpenLevel : MonoBehaviour {

	public void openScene(string sceneName) {
		SceneManager.LoadScene(sceneName);
	}
}
