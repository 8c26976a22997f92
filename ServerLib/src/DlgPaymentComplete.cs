/*
 * Shows a confirmation dialog after a purchase. init keeps the VIP level changed flag, fills the
 * bank suggestions for the bought product and names it in the subtitle. OK closes the dialog and
 * only then, if the flag is set, opens the VIP level changed dialog, so the two appear one after
 * the other.
 */
using UnityEngine;

public class DlgPaymentComplete : DlgBase
{
    private ProductType product_type;
    private bool vip_level_changed;
    private BankSuggestionsUI bank_suggestion;

    public DlgPaymentComplete()
    {
    }

    protected override void Awake()
    {
        bank_suggestion = GetComponentInChildren<BankSuggestionsUI>();
        btn_ok.action_click += onBtnOk;

        base.Awake();
    }

    public void init(ProductId product_id, bool vip_level_changed)
    {
        this.vip_level_changed = vip_level_changed;
        // Unlike the confirm dialog, the suggestions are built with both flags set to false.
        bank_suggestion.init(product_id, false, false);
        setSubtitle(string.Format(DialogsS.DLG_PURCHASE_COMPLETE, OfferCommon.productName(product_id)));
    }

    private void onBtnOk()
    {
        closeDlg();
        if (vip_level_changed)
            Managers.dlgManager().addDlgVipLevelChanged();
    }

    protected override void onChangeLanguage()
    {
        setTitle(BaseS.CONGRATULATION);
        btn_ok.setName(BaseS.OK);
    }
}
