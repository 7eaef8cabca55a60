// Stand-in for the IronSource ads SDK: the placement a rewarded video was shown for.
public class IronSourcePlacement
{
}
