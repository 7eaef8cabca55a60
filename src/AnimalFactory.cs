/*
 * Builds animal instances from an indexed array of variation prefabs and places each one in a box
 * of its type, tracking them in animals and counting uncared animals per type. typeInfos maps each
 * animal type to a purchase id, a free flag and inclusive ranges of prefab indices. Random
 * creation expands those ranges, drops indices already in the scene or bonus variations not yet
 * bought, and draws one of the rest. The permission queries combine the store's full-version flag
 * with the per-type purchase ids.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// An inclusive range: first 3 and last 5 give 3, 4 and 5, and last below first gives nothing.
/// </summary>
[Serializable]
public class Indices {
    public int first;
    public int last;
}

[Serializable]
public class AnimalTypeInfo {
    public string name;
    public AnimalType type;
    public string iapID;
    public bool free;
    public Indices[] prefabIndices;
}

public class AnimalFactory : MonoBehaviour {
    public List<AnimalTypeInfo> typeInfos;
    public string[] animalPrefabNames;

    [SerializeField]
    private AnimalVariation[] animalPrefabs;
    public AnimalBox[] boxes;

    /// <summary>
    /// The next instance id to hand out; it is post-incremented on every creation and never reset
    /// here.
    /// </summary>
    public int maxAnimalId = 0;
    public int numLoads = 0;

    public List<Animal> animals = new List<Animal>();

    /// <summary>
    /// Raised on each creation and lowered on removal and when AnimalProperties marks an animal
    /// cared for; animalsCaredFor is raised at that same moment. ClearBoxes empties only the
    /// not-cared map.
    /// </summary>
    public Dictionary<AnimalType, int> animalsNotCaredFor = new Dictionary<AnimalType, int>();
    public Dictionary<AnimalType, int> animalsCaredFor = new Dictionary<AnimalType, int>();

    public int maxNewAnimalsPerDay = 10;

    /// <summary>
    /// Starts as an empty lambda, so it can be invoked without a null check.
    /// </summary>
    public Action OnAnimalCreated = () => { };

    public void ClearBoxes() {
        for (int i = 0; i < boxes.Length; i++) {
            boxes[i].Clear();
        }

        animals.Clear();
        animalsNotCaredFor.Clear();
    }


    public Animal CreateAnimal(int _prefabId) {
        return CreateAnimal(_prefabId, null);
    }

    /// <summary>
    /// Without a box, the first free box of the variation's type is used. A disallowed type is only
    /// warned about and creation goes on. SetBox runs before the box's SetAnimal, so the animal
    /// knows its box when the box sets it up.
    /// </summary>
    public Animal CreateAnimal(int _prefabId, AnimalBox _box) {

        AnimalVariation animalVariation = GetPrefab(_prefabId);
        if (animalVariation == null) {
            return null;
        }

        AnimalType animalType = animalVariation.properties.animalType;

        if (_box == null) {
            _box = GetNextFreeBox(animalType);
        }

        if (_box == null) {
            Debug.LogWarning("no free box for this animal left.. skipping! (" + animalType + ")");
            return null;
        }

        if (!IsTypeAllowed(animalType)) {
            Debug.LogWarning("this animal type is not allowed: " + animalType);
        }

        if (animalVariation == null) {
            Debug.LogWarning("CreateAnimal: (variation == null) " + animalType);
            return null;
        }
        if (animalVariation.basePrefab == null) {
            Debug.LogWarning("CreateAnimal: (variation.basePrefab == null) " + animalType);
            return null;
        }

        Animal animal = Instantiate(animalVariation.basePrefab);
        animal.name = animalVariation.prefabId + "_" + animalVariation.name;

        animalVariation.CopyToAnimal(animal);

        animal.props.id = maxAnimalId++;
        // CreateRandomAnimalByType overwrites this flag with its own argument.
        animal.props.isNewGuest = true; //alles was als animal erstellt wird => gehört zum day report!
        animal.SetBox(_box);
        _box.SetAnimal(animal);
        animals.Add(animal);

        // fill status map
        if (animalsNotCaredFor.ContainsKey(animal.props.properties.animalType)) {
            animalsNotCaredFor[animal.props.properties.animalType]++;
        } else {
            animalsNotCaredFor.Add(animal.props.properties.animalType, 1);
        }

        OnAnimalCreated();

        return animal;
    }

    /// <summary>
    /// Stores the index in the variation held by the array, which the name, DoesAnimalExistInScene
    /// and the purchase check later read.
    /// </summary>
    public AnimalVariation GetPrefab(int _index) {
        if (_index < 0 || _index >= animalPrefabs.Length) {
            Debug.LogError("cannot create animal, prefab id is out of range (looks like the prefab was not found or is not allowed by payment)");
            return null;
        }
        AnimalVariation result = animalPrefabs[_index];
        if (result == null) {
            Debug.LogError("animal variation prefab is null for prefabId:" + _index);
        } else {
            result.prefabId = _index;
        }
        return result;
    }

    public Animal CreateRandomAnimalByType(string _iapID, bool _includeInDayReport, AnimalBox _box) {
        for (int i = 0; i < typeInfos.Count; i++) {
            // Uses the first type info whose purchase id compares equal to _iapID.
            if (typeInfos[i].iapID.CompareTo(_iapID) == 0) {
                return CreateRandomAnimalByType(typeInfos[i].type, _includeInDayReport, _box);
            }
        }
        Debug.LogWarning("CreateRandomAnimalByType: animal not found " + _iapID);
        return null;
    }

    public Animal CreateRandomAnimalByType(AnimalType _type, bool _includeInDayReport) {
       return CreateRandomAnimalByType(_type, _includeInDayReport, null);
    }

    public Animal CreateRandomAnimalByType(AnimalType _type, bool _includeInDayReport, AnimalBox _box) {

        int prefabId = GetRandomAnimalPrefabId(_type);
        if (prefabId == -1) return null;

        Animal animal = CreateAnimal(prefabId, _box);
        if (animal != null) {
            animal.props.isNewGuest = _includeInDayReport;
        }

        return animal;
    }
    

   

    private AnimalBox GetNextFreeBox(AnimalType _type) {
        for (int i = 0; i < boxes.Length; i++) {
            if (boxes[i].type == _type && boxes[i].IsFree()) {
                return boxes[i];
            }
        }
        return null;
    }


    public void SetBoxCollidersEnabled(bool _enabled) {
        for (int i = 0; i < boxes.Length; i++) {
            if (boxes[i] != null) {
                boxes[i].SetCollidersEnabled(_enabled);
            }
        }
    }

    /// <summary>
    /// Example: a type with the ranges {0..2} and {5..5} gives the candidates [0, 1, 2, 5]. If
    /// prefab 1 is already in the scene it is removed and another draw follows, until a usable
    /// index turns up or none are left and -1 is returned.
    /// </summary>
    private int GetRandomAnimalPrefabId(AnimalType _type) {

        if (!IsTypeAllowed(_type)) {
            Debug.LogError("GetRandomAnimalPrefabId: type is not allowed: " + _type);
            return -1;
        }
        
        List<int> prefabIndices = new List<int>();
        for (int i = 0; i < typeInfos.Count; i++){
            if (typeInfos[i].type != _type) continue;
            for (int j = 0; j < typeInfos[i].prefabIndices.Length; j++) {
                for (int k = typeInfos[i].prefabIndices[j].first; k <= typeInfos[i].prefabIndices[j].last; k++) {
                    prefabIndices.Add(k);
                }
            }
        }

        if (prefabIndices == null) {
            Debug.LogError("GetRandomAnimalPrefabId: no prefabs found: " + _type);
            return -1;
        }

        while (prefabIndices.Count > 0) {

            int randomIndex = UnityEngine.Random.Range(0, prefabIndices.Count);
            AnimalVariation variation = GetPrefab(prefabIndices[randomIndex]);
            if (DoesAnimalExistInScene(prefabIndices[randomIndex])) {
                // remove index from list if animal is already in box
                prefabIndices.RemoveAt(randomIndex);
                continue;
            } else if (variation.isPurchasableBonusAnimal && !HasPurchasedVariation(variation.prefabId)) {
                Debug.LogError("variation is not purchased: " + variation.prefabId);
                prefabIndices.RemoveAt(randomIndex);
                continue;
            }

            return prefabIndices[randomIndex];
        }

        Debug.LogError("GetRandomAnimalPrefabId: no animal prefab found for type: " + _type);
        return -1;

    }

    /// <summary>
    /// Compares against the prefabId of every tracked animal, so random creation yields each
    /// variation at most once while it lives.
    /// </summary>
    private bool DoesAnimalExistInScene(int _prefabId) {
        for (int i = 0; i < animals.Count; i++) {
            if (_prefabId == animals[i].props.prefabId) {
                return true;
            }
        }
        return false;
    }

    private bool HasPurchasedVariation(int _prefabId) {
        SaveData gameData = SaveData.currentData;
        for (int i = 0; i < gameData.purchasedAnimalIds.Length; i++) {
            if (gameData.purchasedAnimalIds[i] == _prefabId) {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Returns straight after Remove, so the foreach never continues over the changed list.
    /// Clearing the box also destroys the animal's GameObject.
    /// </summary>
    public void RemoveAnimal(int animalId) {
        foreach (Animal _animal in animals) {
            if (animalId == _animal.props.id) {
                animals.Remove(_animal);
                // fill status map
                if (animalsNotCaredFor.ContainsKey(_animal.props.properties.animalType)) {
                    animalsNotCaredFor[_animal.props.properties.animalType]--;
                }
                _animal.GetBox().Clear();
                return;
            }
        }
    }



    /// <summary>
    /// Either full-version flag allows every type. Otherwise the first matching type info decides,
    /// by its free flag or its purchase, and an unknown type is not allowed.
    /// </summary>
    public bool IsTypeAllowed(AnimalType _type) {
        if (Store.IngameStore.fullVersion || SpecialIapHandler.fullVersionActive) {
            return true;
        }
        for (int i = 0; i < typeInfos.Count; i++) {
            if (_type == typeInfos[i].type) {
                if (typeInfos[i].free) return true;
                return Store.IngameStore.IsPurchased(typeInfos[i].iapID);
            }
        }
        return false;
    }

    /// <summary>
    /// A premium kind counts once its purchase id was bought; outside the full version a free kind
    /// never counts.
    /// </summary>
    public bool HasPurchasedPremiumType(AnimalType _type) {
        for (int i = 0; i < typeInfos.Count; i++) {
            if (typeInfos[i].type == _type) {
                if (typeInfos[i].free && !Store.IngameStore.fullVersion) {
                    return false;
                }
                return Store.IngameStore.IsPurchased(typeInfos[i].iapID);
            }
        }
        return false; // no iap for that type
    }

    /// <summary>
    /// True only for a non-free type while the store's full version is off; SpecialIapHandler is
    /// not consulted here.
    /// </summary>
    public bool IsPremiumType(AnimalType _type) {
        for (int i = 0; i < typeInfos.Count; i++) {
            if (typeInfos[i].type == _type) {
                if (!typeInfos[i].free && !Store.IngameStore.fullVersion) {
                    return true;
                }
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Uses the same test as IsTypeAllowed without the SpecialIapHandler flag. A type listed in
    /// several infos can appear more than once.
    /// </summary>
    public List<AnimalType> GetAllowedAnimalTypes() {
        List<AnimalType> result = new List<AnimalType>();
        for (int i = 0; i < typeInfos.Count; i++) {
            if (typeInfos[i].free || Store.IngameStore.fullVersion || Store.IngameStore.IsPurchased(typeInfos[i].iapID)) {
                result.Add(typeInfos[i].type);
            }
        }
        return result;
    }

    /// <summary>
    /// Returns an empty string for a type with no info.
    /// </summary>
    public string GetAnimalIAP(AnimalType _type) {
        for (int i = 0; i < typeInfos.Count; i++) {
            if (typeInfos[i].type == _type) {
                return typeInfos[i].iapID;
            }
        }
        return string.Empty;
    }


}
