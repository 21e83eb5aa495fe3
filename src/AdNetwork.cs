/// <summary>
/// The ad networks an AdSequence can name; these scripts have one.
/// </summary>
public enum AdNetwork
{
    FACEBOOK
}
