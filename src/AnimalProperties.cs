/*
 * Holds one animal's serialized state and its daily care flags. Each of the four care setters
 * re-checks whether water, food, cleaning and checking have all happened today. The first time
 * they have, the animal moves from the factory's not-cared count to its cared count for its type.
 * AnimalSaveData copies a subset out for saving, and rebuilds an animal through the factory. It
 * restores target fill levels and derives care flags from them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class AnimalProperties {
    public int id = 0; // corresponds to index in guest array / ID in touristen daten
    public int prefabId = 0; // corresponds to index in ANimalPrefab Array
    public string name = string.Empty; // instance name
    public bool isSmallAnimal = false;
    public bool isNewGuest = false;
    public bool gender = false; // true == male, false == female
    public int age = 0;
    public string nameLocaId;
    public AnimalIllness illness;
    public float walkSpeed;
    public float runSpeed;
    public Properties properties;
    public bool checkedToday = false;
    public bool gotSpecialFoodToday = false;
    public bool hasPlayedToday = false;
    public bool gotBrushedToday = false;
    public bool gotStrokedToday = false;

    /// <summary>
    /// Writing through the property runs CheckCaredStatus, while ResetDayValues writes the fields
    /// directly and so changes no counters.
    /// </summary>
    private bool _gotWaterToday = false;
    public bool GotWaterToday {
        get {
             return _gotWaterToday;
        }
        set {
            _gotWaterToday = value;
            CheckCaredStatus();
        }
    }
    public bool _gotFoodToday = false;
    public bool GotFoodToday {
        get {
            return _gotFoodToday;
        }
        set {
            _gotFoodToday = value;
            CheckCaredStatus();
        }
    }
    public bool _gotCleanedToday = false;
    public bool GotCleanedToday {
        get {
            return _gotCleanedToday;
        }
        set {
            _gotCleanedToday = value;
            CheckCaredStatus();
        }
    }
    public bool _gotCheckedToday = false;
    public bool GotCheckedToday {
        get {
            return _gotCheckedToday;
        }
        set {
            _gotCheckedToday = value;
            CheckCaredStatus();
        }
    }


    /// <summary>
    /// Latches once per day, so the factory counters shift at most once until ResetDayValues clears
    /// it.
    /// </summary>
    private bool _caredForToday = false;


    /// <summary>
    /// Example: water, food and cleaning are already set; setting GotCheckedToday makes all four
    /// true, so the not-cared count for the type drops by one and the cared count rises by one or
    /// is created at 1.
    /// </summary>
    private void CheckCaredStatus() {
        if (!_caredForToday && _gotWaterToday && _gotFoodToday && _gotCheckedToday && _gotCleanedToday) {
            _caredForToday = true;
            if (Game.animalFactory.animalsNotCaredFor.ContainsKey(properties.animalType)) {
                Game.animalFactory.animalsNotCaredFor[properties.animalType]--;
            }
            if (Game.animalFactory.animalsCaredFor.ContainsKey(properties.animalType)) {
                Game.animalFactory.animalsCaredFor[properties.animalType]++;
            } else {
                Game.animalFactory.animalsCaredFor.Add(properties.animalType, 1);
            }
        }
    }


    public void ResetDayValues() {
        _gotWaterToday = false;
        _gotFoodToday = false;
        _gotCleanedToday = false;
        _caredForToday = false;
        _gotCheckedToday = false;

        checkedToday = false; 
        gotSpecialFoodToday = false;
        hasPlayedToday = false;

        // Health at or above the checked level is set to the healed level for the new day.
        if (properties.health >= Properties.healthChecked) {
            properties.health = Properties.healthHealed;
        }
       
    }

    /// <summary>
    /// The weight term is greatest when weight sits at the midpoint: with maximum M, weight M/2
    /// gives M and weight M/4 gives M/2. Health is added countHealthNTimes times. The sum is
    /// divided by the number of terms (3 or 4 plus that count) and then by M. A large animal with
    /// weight M/2 and every other value M scores 1.
    /// </summary>
    public float overallAnimalCondition {
        get {
                float value = 0f;
                float maxIndividualProperty = Properties.maxValue;
                value += (maxIndividualProperty - (2f * Mathf.Abs(properties.weight - (maxIndividualProperty / 2.0f)))); // maximum health for properties gained at (maxfull value/2
                if (isSmallAnimal == false) {
                    value += properties.furcare; // not present in birds
                }
                value += properties.activity;
                value += properties.attitude;
                value += (properties.health * Properties.countHealthNTimes);
                float maxValues = isSmallAnimal ? 3f : 4f;
                maxValues += Properties.countHealthNTimes; 
                value /= maxValues; // average
                value /= maxIndividualProperty; // to 1.0 .. 0
            return value;
        }
    }
}



[System.Serializable]
public class AnimalSaveData {

    public AnimalSaveData() {
    }

    public int prefabId;
    public int id;
    public string name;
    public bool isNewGuest;
    public bool checkedToday;
    public bool gotSpecialFoodToday;
    public bool hasPlayedToday;
    public Properties properties;
    /// <summary>
    /// Indexed by each target's id, not by its position in the box's list.
    /// </summary>
    public int[] fill;

    /// <summary>
    /// The array has one slot per target, and a target whose id is not below that count is logged
    /// and left out.
    /// </summary>
    public void LoadFromAnimal(Animal animal) {
        AnimalProperties props = animal.props;

        prefabId = props.prefabId;
        id = props.id;
        isNewGuest = props.isNewGuest;
        checkedToday = props.checkedToday;
        gotSpecialFoodToday = props.gotSpecialFoodToday;
        hasPlayedToday = props.hasPlayedToday;
        properties = props.properties;
        name = props.name;


        AnimalBox box = animal.GetBox();
        List<AnimalTarget> targets = box.GetTargets();
        fill = new int[targets.Count];

        for (int i = 0; i < targets.Count; i++) {
            int targetId = targets[i].id;
            if (targetId >= targets.Count) {
                Debug.LogError("targetId >= targets.Count");
            } else {
                fill[targetId] = targets[i].fill;
            }
        }
    }


    /// <summary>
    /// The factory picks the next free box for the type and assigns a fresh id, which the saved id
    /// then overwrites. Targets whose id falls outside the saved array start empty. A positive
    /// saved fill on a Clean, Food or Drink target sets its care flag through the property, so the
    /// cared counters update.
    /// </summary>
    public Animal CreateAnimalFromSaveData() {
        Animal animal = Game.animalFactory.CreateAnimal(prefabId);
        if (animal == null) {
            Debug.LogError("could not create animal for prefabId: " + prefabId);
            return null;
        }
        animal.props.prefabId = prefabId;
        animal.props.id = id;
        animal.props.isNewGuest = isNewGuest;
        animal.props.checkedToday = checkedToday;
        animal.props.gotSpecialFoodToday = gotSpecialFoodToday;
        animal.props.hasPlayedToday = hasPlayedToday;
        animal.props.properties = properties;
        animal.props.name = name;

        // Goes through the property so that, once the fill flags below follow, the cared check can
        // fire.
        animal.props.GotCheckedToday = true;

        List<AnimalTarget> targets = animal.GetBox().GetTargets();
        foreach (AnimalTarget target in targets) {

            if (target.id < fill.Length) {
                target.fill = fill[target.id];

                // fix not updated buckets because they are not tracked
                if (fill[target.id] > 0) {
                    if (target.type == AnimalTargetType.Clean) {
                        animal.props.GotCleanedToday = true;
                    } else if (target.type == AnimalTargetType.Food) {
                        animal.props.GotFoodToday = true;
                    } else if (target.type == AnimalTargetType.Drink) {
                        animal.props.GotWaterToday = true;
                    }
                }


            } else {
                Debug.Log("savegame migration: new animal target starting with fill=0: " + target);
                target.fill = 0;
            }

            // Plays the fill animation for every target, including targets reset to 0.
            target.PlayFillAni();
        }

        return animal;
    }
}
