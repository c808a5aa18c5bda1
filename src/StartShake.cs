using UnityEngine;

public class StartShake : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Camera_Shake()
    {
        // One shake with magnitude 50 and roughness 50, fading in over 2 s and out over 2 s.
        EZCameraShake.CameraShaker.Instance.ShakeOnce(50f, 50f, 2, 2);
    }


}
