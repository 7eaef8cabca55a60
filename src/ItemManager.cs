/*
 * Asset listing all item type definitions, plus a serializable ItemTemplate that holds display and
 * stat data for one item and answers whether it applies to a given animal type.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenuAttribute(menuName = "Items/Item Manager")]
public class ItemManager : ScriptableObject {
    [SerializeField] private List<ItemTypeDefinition> m_Items = new List<ItemTypeDefinition>();

	public List<ItemTypeDefinition> items {
		get { return m_Items; }
	}
}

[Serializable]
public class ItemTemplate {
    public int id;
    public Sprite image;
    public string loca;
    public bool activeInTutorial;
    public Mesh mesh;
    public List<Material> materials;
	public AnimalTargetType targetType;
    public AnimalType[] alternateAnimalTypes;
	public Properties properties;

    /// <summary>
    /// Debug text with id, icon, target type and properties.
    /// </summary>
    public override string ToString() {
        return
            "ItemTemplate: id=" + id
            + " icon=" + image
			+ " targetType=" + targetType
			+ " properties=" + properties;
    }

    /// <summary>
    /// Only the alternate types are checked. A null or empty array gives false. An entry equal to
    /// the given type, or to All, gives true, so an array containing All matches every type.
    /// </summary>
    public bool IsForAnimal(AnimalType _type) {
        if (alternateAnimalTypes != null && alternateAnimalTypes.Length > 0) {
            for (int i = 0; i < alternateAnimalTypes.Length; ++i) {
				if (alternateAnimalTypes[i] == _type || alternateAnimalTypes[i] == AnimalType.All)
					return true;
			}
		}
		return false;
    }
}
