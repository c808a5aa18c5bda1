/*
 * Saves the attached Image's starting sprite in Awake, before any Start replaces it.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelImageSet : MonoBehaviour {
	public Sprite LevelImage;


	void Awake()
	{
		LevelImage = GetComponent<Image>().sprite;
	}
}
