/// <summary>
/// Asks the ad network whether a rewarded video can be shown.
/// </summary>
public class TapdaqManager : SingeltonBase<TapdaqManager>
{
    public bool IsRewardedAdReady()
    {
        return AdNetwork.IsRewardedVideoReady();
    }
}
