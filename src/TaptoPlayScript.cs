/*
 * Button handler that loads the scene named MainMenu; Start is empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TaptoPlayScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	public void LoadMenuScene(){
		SceneManager.LoadScene("MainMenu"); 
	}
}
