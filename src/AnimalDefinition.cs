/*
 * Holds one animal's configuration: its type, the item type used for petting, an optional brush
 * item type, and the list of item definitions the animal accepts. Lookups scan that list linearly.
 * The brush item type is wrapped into an AnimalItemDefinition on first access and cached for later
 * calls.
 */
using System.Collections.Generic;
using UnityEngine;

using Renvefen.Framework;

[CreateAssetMenu(menuName = "Animal/Animal Definition")]
public class AnimalDefinition : ScriptableObject, IVerify {
    [SerializeField] private AnimalType m_AnimalType;
    [SerializeField] private ItemTypeDefinition m_PetDefinition;
    [SerializeField] private bool m_HasBrush;
    [SerializeField] private ItemTypeDefinition m_BrushDefinition;
    [SerializeField] private List<AnimalItemDefinition> m_Items = new List<AnimalItemDefinition>();

    /// <summary>
    /// Runtime wrapper around m_BrushDefinition, built lazily by the brush getter and reused
    /// afterwards.
    /// </summary>
    private AnimalItemDefinition m_Brush;

	/// <summary>
	/// Returns the first entry whose target type matches, so if two entries share a target type
	/// only the earlier one is ever returned; null when none match. Every entry needs its item type
	/// assigned, because targetType reads through it.
	/// </summary>
	public AnimalItemDefinition FindItemOfTargetType(AnimalTargetType targetType) {
		foreach (AnimalItemDefinition item in m_Items) {
			if (item.targetType == targetType) {
				return item;
			}
		}
		return null;
	}

	public AnimalType animalType {
		get { return m_AnimalType; }
	}

	public List<AnimalItemDefinition> items {
		get { return m_Items; }
	}

	/// <summary>
	/// Builds a new Properties on each call from the petting item type's stats, tagged with this
	/// animal's type; requires a petting definition to be assigned.
	/// </summary>
	public Properties pettingProperties {
		get { return m_PetDefinition.ToProperties(m_AnimalType); }
	}

	public bool brushable {
		get { return m_HasBrush; }
	}

	/// <summary>
	/// Returns null while m_HasBrush is false, even if a brush definition is assigned; otherwise it
	/// creates the wrapper once and returns the same instance on every later call.
	/// </summary>
	public AnimalItemDefinition brush {
		get {
			if (m_HasBrush == false) return null;
			if (m_Brush == null) {
				m_Brush = AnimalItemDefinition.Create(m_BrushDefinition);
			}
			return m_Brush;
		}
	}

	/// <summary>
	/// Unlike brush, this ignores m_HasBrush and only checks whether a brush definition is
	/// assigned.
	/// </summary>
	public AnimalTargetType brushTargetType {
		get {
			if (m_BrushDefinition == null) return AnimalTargetType.undef;
			return m_BrushDefinition.targetType;
		}
	}

	public AnimalTargetType pettingTargetType {
		get { return m_PetDefinition.targetType; }
	}

	/// <summary>
	/// Compares by reference, so only the same asset instance counts as contained.
	/// </summary>
	public bool ContainsItem(AnimalItemDefinition item) {
        foreach (AnimalItemDefinition it in m_Items) {
			if (item == it) return true;
		}
		return false;
	}

	public void Verify(VerifyArgs args) {
		List<AnimalItemDefinition> itemsWithoutItemDefinition = m_Items.FindAll(x => x.itemDefinition == null);
		foreach (AnimalItemDefinition itemWithoutItemDefinition in itemsWithoutItemDefinition) {
		}

        bool hasAnimalFood = m_Items.Exists(x => x.itemDefinition != null && x.targetType == AnimalTargetType.Food);
        bool hasAnimalCleaner = m_Items.Exists(x => x.itemDefinition != null && x.targetType == AnimalTargetType.Clean);

		if (m_HasBrush) {
		}
	}
}
