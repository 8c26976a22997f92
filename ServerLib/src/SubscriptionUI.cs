using UnityEngine;

/// <summary>
/// The hot subscriptions' tab: how long the viewer's hot subscription still runs.
/// </summary>
public class SubscriptionUI : MonoBehaviour
{
    void OnEnable()
    {
        bool is_subscriptied = BankModel.isSubscriptied(SubscriptionId.SI_HOT_1, true);
        GetComponent<tk2dTextMesh>().text = is_subscriptied ? string.Format(DialogsS.DLG_BUY_SUBSCRIPTION_CONFIRM_TIMELEFT, TimeStringFormatFactory.getDays(BankModel.timeToEndCurHotSubscriptions().Days)) : string.Empty;
    }
}
