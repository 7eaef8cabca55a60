using UnityEngine;

/// <summary>
/// One individual animal that the factory can spawn: the model to clone and the data it starts
/// with.
/// </summary>
[CreateAssetMenu(menuName = "Animal/Animal Variation")]
public class AnimalVariation : ScriptableObject {
    [HideInInspector]
    public int prefabId;
    public Animal basePrefab;
    public bool isPurchasableBonusAnimal;

    public Sprite image;
    public string nameLocaId;
    public bool isSmallAnimal;
    public bool gender;
    public int age;
    public AnimalIllness illness;
    public float walkSpeed;
    public float runSpeed;
    public Properties properties;

    /// <summary>
    /// Gives the animal fresh properties built from this variation, so no two animals share the
    /// asset's Properties.
    /// </summary>
    public void CopyToAnimal(Animal _animal) {
        AnimalProperties props = new AnimalProperties();
        props.prefabId = prefabId;
        props.nameLocaId = nameLocaId;
        props.isSmallAnimal = isSmallAnimal;
        props.gender = gender;
        props.age = age;
        props.illness = illness;
        props.walkSpeed = walkSpeed;
        props.runSpeed = runSpeed;
        props.properties = new Properties() {
            animalType = properties.animalType,
            weight = properties.weight,
            furcare = properties.furcare,
            activity = properties.activity,
            attitude = properties.attitude,
            health = properties.health,
        };

        _animal.props = props;
        _animal.image = image;
    }
}
