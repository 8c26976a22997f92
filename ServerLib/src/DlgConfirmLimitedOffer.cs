/*
 * Shows a confirmation dialog for one limited offer. show(offer_id) fills up to three hero slots,
 * the gold and crystal awards, the price, the VIP bonus text, and either a countdown or a bought
 * label, and it keeps the id, VIP points and bought flag so updateContent can rebuild the
 * localized texts later. Tapping buy starts a payment and waits for the payment completed event,
 * which closes the dialog and, when the VIP level changed, queues the VIP level dialog. The
 * countdown coroutine is started by OnEnable or show and stopped in OnDisable, with its handle
 * guarding against a second start.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class DlgConfirmLimitedOffer : DlgBase
{
    /// <summary>
    /// Wraps one hero slot. The frame and mask are shown only when show is called with is_soul set,
    /// which the dialog does when the viewer already owns a unit of that barrack id.
    /// </summary>
    private class HeroContent
    {
        public HeroContent(Transform trans)
        {
            p_spr_ava = trans.Find("SoulAva").GetComponent<tk2dSlicedSprite>();
            // GetComponentsInChildren also returns the avatar's own sprite, so the frame is taken
            // as the first sliced sprite under SoulAva that is not the avatar.
            p_spr_frame = trans.Find("SoulAva").GetComponentsInChildren<tk2dSlicedSprite>().FirstOrDefault(x => x != p_spr_ava);
            p_mask = trans.GetComponentInChildren<tk2dUIMask>();
            hero_name = trans.GetComponentInChildren<tk2dTextMesh>();
        }

        public void show(BarrackItemId id, bool is_soul = false)
        {
            Managers.spriteHelper().setSpriteAvaFromBIId(p_spr_ava, id);
            hero_name.text = HeroStrings.getHeroInfo(id).name;
            p_spr_frame.gameObject.SetActive(is_soul);
            p_mask.gameObject.SetActive(is_soul);
        }
        tk2dSlicedSprite p_spr_ava;
        tk2dSlicedSprite p_spr_frame;
        tk2dUIMask p_mask;
        tk2dTextMesh hero_name;
    }

    tk2dTextMesh tm_price;
    tk2dTextMesh tm_bought;
    tk2dTextMesh tm_timer;
    tk2dTextMesh tm_vip_bonus;
    /// <summary>
    /// Three slots, filled in order by show.
    /// </summary>
    List<HeroContent> hero_contents = new List<HeroContent>();
    AwardBaseUI gold_bonus;
    AwardBaseUI crystal_bonus;
    LimitedOfferId offer_id;
    /// <summary>
    /// Non-null while the countdown runs; both start sites check it so only one countdown updates
    /// tm_timer.
    /// </summary>
    Coroutine coroutine_update_time;
    int vip_points;
    bool is_bought;

    public DlgConfirmLimitedOffer()
    {
    }

    protected override void Awake()
    {
        this.tm_price = this.transform.Find("ContentDlg/DownCont/Price").GetComponent<tk2dTextMesh>();
        this.tm_bought = this.transform.Find("ContentDlg/DownCont/IsBoughtText").GetComponent<tk2dTextMesh>();
        this.tm_timer = this.transform.Find("ContentDlg/DownCont/Time").GetComponent<tk2dTextMesh>();
        this.tm_vip_bonus = this.transform.Find("ContentDlg/VipText").GetComponent<tk2dTextMesh>();
        hero_contents.Add(new HeroContent(this.transform.Find("ContentDlg/PrizeContent/HeroItem_1")));
        hero_contents.Add(new HeroContent(this.transform.Find("ContentDlg/PrizeContent/HeroItem_2")));
        hero_contents.Add(new HeroContent(this.transform.Find("ContentDlg/PrizeContent/HeroItem_3")));
        gold_bonus = this.transform.Find("ContentDlg/PrizeContent/AwardBaseUI_1").GetComponent<AwardBaseUI>();
        crystal_bonus = this.transform.Find("ContentDlg/PrizeContent/AwardBaseUI_2").GetComponent<AwardBaseUI>();

        btn_ok.action_click += onBuyItem;

        base.Awake();
    }

    private void onBuyItem()
    {
        // The limited offer id is cast straight to a ProductId for the payment.
        if (PaymentModel.initiatePayment((ProductId)offer_id))
        {
            // Subscribes only after the payment has started, once however often buy is tapped; the
            // handler unsubscribes itself, and OnDisable does when the dialog closes first.
            ClientEventManagerPayments.onPaymentCompleted -= onPaymentCompleted;
            ClientEventManagerPayments.onPaymentCompleted += onPaymentCompleted;
        }
    }

    private void onPaymentCompleted(ProductId product_id, bool vip_level_changed)
    {
        // Handles a single completion: the handler removes itself before closing.
        ClientEventManagerPayments.onPaymentCompleted -= onPaymentCompleted;

        closeDlg();
        if (vip_level_changed)
            Managers.dlgManager().addDlgVipLevelChanged();
    }

    public void show(LimitedOfferId offer_id)
    {
        this.offer_id = offer_id;
        var usd = BankModel.usdForLimited(offer_id);
        // VIP points are derived from the offer's USD price and kept for vipPointsString.
        this.vip_points = BankModel.vipPoints(usd);
        this.is_bought = GlobalCache.p_viewer.offers.isLimitedOfferBought(offer_id);

        int i = 0;
        var ids = BankModel.barrackItemIdsByLimitedOffer(offer_id);
        foreach (var id in ids)
        {
            // Ids beyond the three slots are ignored; this call does not touch slots beyond the
            // number of ids.
            if (hero_contents.Count <= i)
                break;
            hero_contents[i++].show(id, GlobalCache.p_viewer.findUnitByBarrackId(id) != null);
        }

        gold_bonus.initAward(AwardBaseUIFactory.getTaskAwardGold(BankModel.goldForLimitedOffer(offer_id)), 0f);
        // The crystal total depends on the viewer's current VIP level, so it is recomputed on
        // every show.
        crystal_bonus.initAward(AwardBaseUIFactory.getTaskAwardCrystal(BankModel.allCrystalsByLimitedOffer(offer_id, GlobalCache.p_viewer.vip_info.vip_level)), 0f);

        showIsBought(is_bought);
        tm_timer.gameObject.SetActive(!is_bought);
        if (!is_bought)
        {
            // The countdown does not depend on offer_id, so one already started by OnEnable is
            // reused. The finish callback does nothing, so the dialog stays open when the time
            // runs out.
            if (coroutine_update_time == null)
                coroutine_update_time = StartCoroutine(OfferCommon.updateTimeToEnd(tm_timer, BankModel.timeToEndLimitedOffer, () => { }));
        }
        else
        {
            tm_bought.text = DialogsS.DLG_BANK_TIME_IS_BOUGHT;
        }

        tm_price.text = CommonUIFuncs.getBankUsdFormat(usd);

        updateContent();
        // Reports the limited offer as shown only the first time, while the viewer's offers still
        // say it was not.
        if (!GlobalCache.p_viewer.offers.isLimitedOfferShown())
            PaymentModel.limitedOfferShown();
    }

    private void showIsBought(bool is_bought)
    {
        btn_ok.gameObject.SetActive(!is_bought);
        tm_bought.gameObject.SetActive(is_bought);
        tm_price.gameObject.SetActive(!is_bought);
    }

    /// <summary>
    /// Shows nothing once bought. Otherwise nextLevelWithPoints gives the level the viewer would
    /// reach after adding vip_points. If that equals the current level, the text names the points
    /// gained; if not, it names the new level.
    /// </summary>
    public void vipPointsString(int vip_points, bool is_bought)
    {
        if (is_bought)
        {
            tm_vip_bonus.text = string.Empty;
            return;
        }
        var vip = GlobalCache.p_viewer.vip_info;
        byte next_broken_vip_leval = 0;
        byte vip_level = 0;
        next_broken_vip_leval = VipModel.nextLevelWithPoints(vip_points, vip.vip_points, vip.vip_level);
        vip_level = vip.vip_level;
        if (next_broken_vip_leval == vip_level)
            tm_vip_bonus.textWith2Colors(DialogsS.DLG_BUY_CRYSTAL_CONFIRM_VIP_POINTS, vip_points, TextGradient.YELLOW, "VIP");
        else
            tm_vip_bonus.textWith2Colors(DialogsS.DLG_BUY_CRYSTAL_CONFIRM_NEW_VIP, TextGradient.YELLOW, CommonUIFuncs.vipLevel(next_broken_vip_leval));
    }

    protected override void onChangeLanguage()
    {
        // Both the title and the VIP text come from localized strings, so updateContent rebuilds
        // them from the stored state.
        setSubtitle(DialogsS.DLG_CONFIRM_LIMITED_OFFER_SUBTITLE);
        updateContent();
    }

    private void updateContent()
    {
        setTitle((OfferCommon.productName((ProductId)offer_id)));
        vipPointsString(vip_points, is_bought);
    }

    private void OnEnable()
    {
        // Restarts the countdown that OnDisable stopped when the dialog is shown again.
        if (coroutine_update_time == null)
            coroutine_update_time = StartCoroutine(OfferCommon.updateTimeToEnd(tm_timer, BankModel.timeToEndLimitedOffer, () => { }));
    }

    /// <summary>
    /// Stops the countdown so OnEnable can restart it; the handle is cleared by reference. Drops
    /// the payment listener if the dialog closes before the payment completes.
    /// </summary>
    private void OnDisable()
    {
        ClientEventManagerPayments.onPaymentCompleted -= onPaymentCompleted;
        MonoBehaviourExpands.myStopCoroutine(this, ref coroutine_update_time);
    }
}
