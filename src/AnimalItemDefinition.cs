/*
 * Describes an item an animal can use: an item type supplies its target type and stat properties,
 * and an icon, localisation key, mesh and materials serve for display. Instances can also be built
 * at runtime from a bare item type through Create, with all visual fields left at their defaults.
 */
using System.Collections.Generic;
using UnityEngine;
using Renvefen.Framework;

[CreateAssetMenuAttribute(menuName = "Items/Animal Item Definition")]
public class AnimalItemDefinition : ScriptableObject, IVerify {
	[SerializeField] protected ItemTypeDefinition m_ItemDefinition;
	[SerializeField] protected Sprite m_Icon;
	[SerializeField] protected string m_LocaID;
	[SerializeField] protected bool m_UsesMesh;
	[SerializeField] protected Mesh m_Mesh;
	[SerializeField] protected List<Material> m_Materials = new List<Material>();

	public ItemTypeDefinition itemDefinition {
		get { return m_ItemDefinition; }
	}

	public Sprite icon {
		get { return m_Icon; }
	}

	public string loca {
		get { return m_LocaID; }
	}

	public Mesh mesh {
		get { return m_Mesh; }
	}

	public List<Material> materials {
		get { return m_Materials; }
	}

	public AnimalTargetType targetType {
		// Reads through m_ItemDefinition, so it throws when no item type is assigned.
		get { return m_ItemDefinition.targetType; }
	}

	/// <summary>
	/// Copies the item type's stats without an animal type.
	/// </summary>
	public Properties GetProperties() {
		return m_ItemDefinition.ToProperties();
	}

	public void Verify(VerifyArgs args) {
		if (m_ItemDefinition != null && m_ItemDefinition.targetType == AnimalTargetType.Play) {
		}
		if (m_UsesMesh && m_Mesh != null) {
		}
	}

	/// <summary>
	/// The two inventory bucket definitions match any animal; every other item must appear in the
	/// animal's list by reference.
	/// </summary>
	public bool IsForAnimal(AnimalDefinition animal) {
		if (this == Inventory.dirtBucketDefinition || this == Inventory.waterBucketDefinition)
			return true;

		return animal.ContainsItem(this);
	}


    /// <summary>
    /// Only the item type is set; icon, localisation key, mesh and materials stay empty.
    /// </summary>
    public static AnimalItemDefinition Create( ItemTypeDefinition itemType ) {
        AnimalItemDefinition item = ScriptableObject.CreateInstance<AnimalItemDefinition>();
		item.m_ItemDefinition = itemType;
		return item;
    }
}
