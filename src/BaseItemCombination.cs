/*
 * Asset holding a plain editable list of item type definitions, created from the Items menu.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "Items/Base Item Combinations")]
public class BaseItemCombination : ScriptableObject {
	public List<ItemTypeDefinition> items = new List<ItemTypeDefinition>();
}
