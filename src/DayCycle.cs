using UnityEngine;

/// <summary>
/// Counts the days. Clicking endDayTrigger ends the day: the animals' day values and the pens'
/// targets are reset, new animals arrive in free pens and the game is saved.
/// </summary>
public class DayCycle : MonoBehaviour {
	public int day = 1;
	public System.Action<int> onDayUpdated = _ => {};
	public EndDayTrigger endDayTrigger;

	public void EndDay() {
		AnimalFactory factory = Game.animalFactory;

		// Every animal starts the new day not cared for.
		factory.animalsCaredFor.Clear();
		factory.animalsNotCaredFor.Clear();
		foreach(Animal animal in factory.animals) {
			animal.props.ResetDayValues();
			animal.props.isNewGuest = false;
			AnimalType type = animal.props.properties.animalType;
			int count;
			factory.animalsNotCaredFor.TryGetValue(type, out count);
			factory.animalsNotCaredFor[type] = count + 1;
		}

		// Empties the pens' targets, closes the doors and sends the animals to their pose.
		foreach(AnimalBox box in factory.boxes) {
			box.Reset();
		}

		day++;
		BringNewAnimals();
		onDayUpdated(day);
		SaveData.Save();
	}

	/// <summary>
	/// Puts a new animal into each free pen whose kind is allowed, at most
	/// AnimalFactory.maxNewAnimalsPerDay.
	/// </summary>
	public void BringNewAnimals() {
		AnimalFactory factory = Game.animalFactory;
		int count = 0;
		for(int i = 0; i < factory.boxes.Length && count < factory.maxNewAnimalsPerDay; i++) {
			AnimalBox box = factory.boxes[i];
			if(box.IsFree() && factory.IsTypeAllowed(box.type) && factory.CreateRandomAnimalByType(box.type, true, box) != null) {
				count++;
			}
		}
	}

	public void StopPlaying() {
		TeldeTia.SetActiveRecursively(endDayTrigger.gameObject, false);
		gameObject.SetActive(false);
	}
}
