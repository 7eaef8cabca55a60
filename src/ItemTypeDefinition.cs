/*
 * Holds one item type's five stat values and its target type, and converts them into Properties or
 * an ItemTemplate for use elsewhere.
 */
using UnityEngine;
using System;
using Renvefen.Framework;

[Serializable]
public class ItemTypeDefinition : ScriptableObject, IVerify {
	[SerializeField] private int m_Weight;
	[SerializeField] private int m_Furcare;
	[SerializeField] private int m_Activity;
	[SerializeField] private int m_Attitude;
	[SerializeField] private int m_Health;
	[SerializeField] private AnimalTargetType m_TargetType;

	public AnimalTargetType targetType {
		get { return m_TargetType; }
	}

	/// <summary>
	/// Copies all five stats and sets the animal type; the overload without a type leaves
	/// animalType at its default.
	/// </summary>
	public Properties ToProperties(AnimalType type) {
		return new Properties() {
			weight = m_Weight,
			furcare = m_Furcare,
			activity = m_Activity,
			attitude = m_Attitude,
			health = m_Health,
			animalType = type,
		};
	}

	public Properties ToProperties() {
		return new Properties() {
			weight = m_Weight,
			furcare = m_Furcare,
			activity = m_Activity,
			attitude = m_Attitude,
			health = m_Health,
		};
	}

	/// <summary>
	/// Fills only the target type and properties; id, image, mesh and the other template fields
	/// stay at their defaults.
	/// </summary>
	public ItemTemplate ToTemplate(AnimalType type) {
		ItemTemplate template = new ItemTemplate();
		template.targetType = m_TargetType;
		template.properties = ToProperties(type);

		return template;
	}

	public void Verify(VerifyArgs args) {

	}
}
