/*
 * Sets firstWeapon to 2 on playerweapon's PlayerWeapons component in Awake and again each time
 * this object is enabled.
 */
using UnityEngine;

public class gunchanger : MonoBehaviour {

    public GameObject playerweapon;

    private void OnEnable()
    {

        playerweapon.GetComponent<PlayerWeapons>().firstWeapon = 2;

    }

    private void Awake()
    {

        playerweapon.GetComponent<PlayerWeapons>().firstWeapon = 2;

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
