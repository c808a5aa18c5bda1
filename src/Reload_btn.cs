using UnityEngine;

public class Reload_btn : MonoBehaviour {

    public GameObject reload_btn;

	// Use this for initialization
	void Awake () {

        

	}

    void Start()
    {
        // Hidden at start, whatever its state in the scene.
        reload_btn.SetActive(false);
    }

    // Update is called once per frame
    void Update () {

        
		
	}
}
