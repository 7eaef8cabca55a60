// Stand-in for the IronSource ads SDK: an error passed with a failed load or show.
public class IronSourceError
{
}
