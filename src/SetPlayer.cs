/*
 * Keeps only the selected character by deactivating every entry of Players except index
 * selectedChractor minus one, so choice 2 keeps Players[1].
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class SetPlayer : MonoBehaviour {

    public GameObject[] Players;

    // Use this for initialization
    void Awake () {

        
        for (int i = 0; i < Players.Length; i++)
        {

            if (i+1 != GameManager.Instance.selectedChractor)
            {

                Players[i].SetActive(false);

            }
           
        }

    }
}
