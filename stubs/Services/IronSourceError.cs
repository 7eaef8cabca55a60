// Stand-in for the IronSource ads SDK: an error passed with a failed load or show.
public class IronSourceError
{
    public int code { get; private set; }
    public string description { get; private set; }

    public IronSourceError(int _code, string _description)
    {
        code = _code;
        description = _description;
    }
}
