/*
 * Serializable pairing of a store category with its image and localisation key.
 */
using System;
using UnityEngine;

[Serializable]
public class StoreCategory
{
	public Sprite Image;
	public StoreCategories Category;
	public string LocaID;
}
