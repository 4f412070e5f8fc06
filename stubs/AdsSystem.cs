// Stands in for the ad network: there are no ads here, so each ad is reported as watched to the end.
using UnityEngine.Events;

public class AdsSystem
{
    public void Show(UnityAction<bool> callback)
    {
        callback(true);
    }
}
