/// <summary>
/// Achievement counters kept in the save data.
/// </summary>
[System.Serializable]
public class AchievementData {
	public int numPutWasteToBin;
	public int numPlayedBallGame;
	public float totalStrokeDistance;
}
