/*
 * Serializable record pairing a promotional sprite with the link it opens.
 */
using UnityEngine;

[System.Serializable]
public class Ads {
	public Sprite _image;
	public string _url;
	public string BundleId;
}
