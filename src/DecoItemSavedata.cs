/// <summary>
/// Saved state of one decoration.
/// </summary>
[System.Serializable]
public class DecoItemSavedata {
    public string id;
    public bool purchased;
    public bool shown;

    public void SetData(string _id, bool _purchased, bool _shown) {
        id = _id;
        purchased = _purchased;
        shown = _shown;
    }
}
