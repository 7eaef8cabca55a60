// Stand-in for the IronSource ads SDK: the placement a rewarded video was shown for.
public class IronSourcePlacement
{
    public string placementName { get; private set; }

    public IronSourcePlacement(string _placementName)
    {
        placementName = _placementName;
    }
}
