/// <summary>
/// What a RewardButton grants once its rewarded video has been watched.
/// </summary>
public enum RewardType
{
    DOUBLECOINS,
    CONTINUE,
    BOOST5MIN,
    DOUBLEOFFLINE,
    DOUBLELEVELUP,
    UNLOCKNEXT,
    FLYBIRD
}
