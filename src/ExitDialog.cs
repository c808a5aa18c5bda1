/*
 * Shows a randomly chosen promo each time the dialog opens, and opens that same promo's link on
 * tap.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ExitDialog : MonoBehaviour {
	public Image _adsImage;

	public Ads[] adsArray;

	int adIndex;
	// Use this for initialization
	void OnEnable () {
		// Random.Range with integers excludes its maximum, so the index falls in 0..Length-1.
		adIndex = UnityEngine.Random.Range(0,adsArray.Length);
		_adsImage.sprite = adsArray[adIndex]._image;
	}

	public void OnAdsButtonClick(){
		Application.OpenURL(adsArray[adIndex]._url);
	}
}
