/*
 * Serializable store product entry: an identifier and whether it is consumable.
 */
using UnityEngine;

[System.Serializable]
public class InappsIds {

	public string Id;
	public bool isConsumable;
}
