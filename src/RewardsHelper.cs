/// <summary>
/// Grants rewards to the player.
/// </summary>
public class RewardsHelper
{
    public void RewardCoins(int _coins)
    {
        SaveData.AddCoins(_coins);
    }
}
