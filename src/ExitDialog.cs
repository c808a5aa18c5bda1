using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Shows one randomly chosen promoted app each time the dialog opens.
/// </summary>
public class ExitDialog : MonoBehaviour {
	public Image _adsImage;

	public Ads[] adsArray;

	int random;
	// Use this for initialization
	void OnEnable () {
		// The int overload of Range excludes its upper bound, so the index stays within the array;
		// an empty array would throw.
		random = UnityEngine.Random.Range(0,adsArray.Length);
		_adsImage.sprite = adsArray[random]._image;
	}

	public void OnAdsButtonClick(){
		string url = adsArray[random]._url;
		Application.OpenURL(url);
	}
}
