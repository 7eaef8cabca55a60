using GameServices;

/// <summary>
/// Reports achievement progress to the games service; the achievement id is the type's name.
/// </summary>
public static class Achievements
{
    public static void OnEvent(AchievementType _type)
    {
        OnEvent(_type, 1.0f);
    }

    public static void OnEvent(AchievementType _type, float _value)
    {
        GameService.IncrementAchievement(_type.ToString(), _value);
    }
}
