/*
 * Editor-creatable asset holding a MinimumAnimalCondition threshold, 0.7 by default.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AnimalAdoptionProperties", menuName = "Properties/Adoption")]
public class AnimalAdoptionProperties : ScriptableObject
{
    public float MinimumAnimalCondition = 0.7f;

}
