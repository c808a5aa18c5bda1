using UnityEngine;

public class PlayerCollision : MonoBehaviour {

    public GameObject gate;
    int gateOpened;
    public Transform player;

    float dist;

    Animator anim;

	// Use this for initialization
	void Start () {

        gateOpened = 0;
	}
	
	// Update is called once per frame
	void Update () {

        dist = Vector3.Distance(player.position, transform.position);

        // The flag gateOpened makes this fire once. The gate animator is enabled on the first frame
        // the player is within 6 units and is never disabled again.
        if (dist <= 6 && gateOpened == 0)
        {
            gate.GetComponent<Animator>().enabled = true;
            gateOpened = 1;
        }
        

    }

    private void OnTriggerEnter(Collider other)
    {
    }

   
}
