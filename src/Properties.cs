/*
 * Set of animal stats whose Apply adds another set as deltas, keeping each stat within 0 to
 * maxValue.
 */
using UnityEngine;

[System.Serializable]
public class Properties
{
    /// <summary>
    /// Static values are shared by all instances rather than held per animal.
    /// </summary>
    public static int healthIll;
    public static int maxValue = 10;

    public static int healthChecked = 5;
    public static int healthHealed = 10;
    public static int countHealthNTimes = 1;
    
    public AnimalType animalType;
    public int weight;
    public int furcare;
    public int activity;
    public int attitude;
    public int health;	

    public Properties() {}

    /// <summary>
    /// With maxValue 10, weight 8 plus 5 becomes 10 and health 3 plus -5 becomes 0; animalType is
    /// left unchanged.
    /// </summary>
    public void Apply(Properties _properties)
    {
        weight = Mathf.Clamp(weight + _properties.weight, 0, maxValue);
        furcare = Mathf.Clamp(furcare + _properties.furcare, 0, maxValue);
        activity = Mathf.Clamp(activity + _properties.activity, 0, maxValue);
        attitude = Mathf.Clamp(attitude + _properties.attitude, 0, maxValue);
        health = Mathf.Clamp(health + _properties.health, 0, maxValue);
    }

    public override string ToString()
    {
        return "[weight=" + weight + " furcare=" + furcare + " activity=" + activity + " attitude=" + attitude + " health=" + health + "]";
    }
}
