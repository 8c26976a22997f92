/*
 * Shows a confirmation dialog for any bank product. init(product_id) reads the product type and,
 * per type, sets the price, bought state, colours, countdown, arrows and bank suggestions. The
 * next and previous handlers step through the current product's family with wrap-around and call
 * init again. Buy starts a payment and blocks the GUI; completion unblocks it, closes this dialog
 * (every dialog for a hot subscription) and opens the payment complete dialog. closeDlg resets
 * product_id, so OnEnable re-runs init only while a product is still selected.
 */
using UnityEngine;

public class DlgConfirmPayments : DlgBase
{
    tk2dSlicedSprite ss_main_fon;
    GameObject go_arrows;
    tk2dTextMesh tm_price;
    tk2dTextMesh tm_bought;
    tk2dTextMesh tm_timer;
    tk2dSlicedSprite glow_0;
    tk2dSlicedSprite glow_1;
    BankSuggestionsUI bank_suggestions;

    /// <summary>
    /// Holds the countdown source picked for the hot offer being shown: the cheap or the expensive
    /// hot offer timer.
    /// </summary>
    System.Func<System.TimeSpan> func_hot_offers;
    Coroutine coroutine_update_time;
    ProductId product_id;
    ProductType product_type;
    /// <summary>
    /// Set by showIsBought. Init passes this field, not the local declared in the hot offer branch,
    /// to the bank suggestions.
    /// </summary>
    bool is_bought;

    public DlgConfirmPayments()
    {
    }

    protected override void Awake()
    {
        this.ss_main_fon = this.transform.Find("ContentDlg").GetComponent<tk2dSlicedSprite>();
        this.go_arrows = this.transform.Find("ContentDlg/Arrows").gameObject;
        this.tm_price = this.transform.Find("ContentDlg/DownCont/Price").GetComponent<tk2dTextMesh>();
        this.tm_bought = this.transform.Find("ContentDlg/DownCont/IsBoughtText").GetComponent<tk2dTextMesh>();
        this.tm_timer = this.transform.Find("ContentDlg/DownCont/Time").GetComponent<tk2dTextMesh>();
        this.glow_0 = CommonFuncsView.getChildrenByName(gameObject, "Glow_0").GetComponent<tk2dSlicedSprite>();
        this.glow_1 = CommonFuncsView.getChildrenByName(gameObject, "Glow_1").GetComponent<tk2dSlicedSprite>();
        this.bank_suggestions = GetComponentInChildren<BankSuggestionsUI>();

        btn_ok.action_click += onBuyItem;

        base.Awake();
    }

    private void OnEnable()
    {
        // product_id is zero until the first init. A dialog enabled again while still holding a
        // product runs init once more, which restarts the countdown that OnDisable stopped.
        if (product_id != 0)
            init(product_id);
    }

    public void init(ProductId product_id)
    {
        this.product_id = product_id;
        product_type = BankModel.productType(product_id);
        setTitle(OfferCommon.productName(product_id));
        // Arrows are turned back on for every product; only the subscription branch may hide them
        // again.
        this.go_arrows.SetActive(true);

        if (product_type == ProductType.HOT_CHEAP_OFFER || product_type == ProductType.HOT_EXPENSIVE_OFFER)
        {
            bool is_bought = GlobalCache.p_viewer.offers.isHotOfferBought((HotOfferId)product_id);
            showIsBought(is_bought);
            tm_timer.gameObject.SetActive(!is_bought);
            if (!is_bought)
            {
                // Cheap and expensive hot offers end at different times, so the countdown source
                // follows the product type.
                if (product_type == ProductType.HOT_CHEAP_OFFER)
                    func_hot_offers = BankModel.timeToEndHotCheapOffers;
                else
                    func_hot_offers =  BankModel.timeToEndHotExpensiveOffers;
                // When the time runs out the countdown calls closeDlg. No handle check is made
                // here, so the paging handlers stop the old countdown before calling init.
                coroutine_update_time = StartCoroutine(OfferCommon.updateTimeToEnd(tm_timer, func_hot_offers, closeDlg));
            } else
            {
                tm_bought.text = DialogsS.DLG_BANK_TIME_IS_BOUGHT;
            }
            // The hot offer id is cast from the product id to look up the price.
            tm_price.text = CommonUIFuncs.getBankUsdFormat(BankModel.usdForHotOffer((HotOfferId)product_id));
        } else
        {
            tm_timer.gameObject.SetActive(false);

            if (product_type == ProductType.BASIC_DISPOSABLE_OFFER || product_type == ProductType.BASIC_OFFER)
            {
                // Basic and basic disposable offers are never shown as bought here.
                showIsBought(false);
                tm_price.text = CommonUIFuncs.getBankUsdFormat(product_type == ProductType.BASIC_DISPOSABLE_OFFER ? BankModel.usdForBasicDisposable((BasicDisposableOfferId)product_id) : BankModel.usdForBasicOffer((BasicOfferId)product_id));
            } else if (product_type == ProductType.DISPOSABLE_OFFER)
            {
                // The label text is set before showIsBought, so it is ready if the offer turns out
                // to be bought.
                tm_bought.text = DialogsS.DLG_BANK_TIME_IS_BOUGHT;
                showIsBought(GlobalCache.p_viewer.offers.isDisposableBought((DisposableOfferId)product_id));
                tm_price.text = CommonUIFuncs.getBankUsdFormat(BankModel.usdForDisposableOffer((DisposableOfferId)product_id));
            } else if (product_type == ProductType.SUBSCRIPTION || product_type == ProductType.SUBSCRIPTION_HOT)
            {
                bool is_hot_subscription = BankModel.isHotSubscription((SubscriptionId)product_id);
                bool is_subscriptied = BankModel.isSubscriptied((SubscriptionId)product_id, is_hot_subscription);
                // Arrows are shown only for a hot subscription the viewer is not subscribed to
                // yet.
                go_arrows.SetActive(is_hot_subscription && !is_subscriptied);
                tm_price.text = CommonUIFuncs.getBankUsdFormat(BankModel.usdForSubscription((SubscriptionId)product_id));
                if (is_subscriptied)
                {
                    // Only whole days are shown: 3 days 20 hours left gives Days = 3.
                    int days_num = is_hot_subscription ? BankModel.timeToEndCurHotSubscriptions().Days : BankModel.timeToEndBaseSubscriptions().Days;
                    tm_bought.text = string.Format(DialogsS.DLG_BUY_SUBSCRIPTION_CONFIRM_TIMELEFT, TimeStringFormatFactory.getDays(days_num));
                }
                showIsBought(is_subscriptied);
            }
        }

        // For the product types handled above, showIsBought has already run, so the suggestions
        // get the current bought state.
        bank_suggestions.init(product_id, true, is_bought);
    }

    private void showIsBought(bool is_bought)
    {
        // Keeps the state for the bank suggestions, then swaps buy button and price for the bought
        // label.
        this.is_bought = is_bought;

        btn_ok.gameObject.SetActive(!is_bought);
        tm_bought.gameObject.SetActive(is_bought);

        // The background and both glows share one colour: the bought colour, or the product's own
        // colour.
        var c = (is_bought) ? OfferCommon.boughtColor() : OfferCommon.getSpriteColor(product_id, false);
        ss_main_fon.color = c;
        glow_0.color = c;
        glow_1.color = c;
        tm_price.gameObject.SetActive(!is_bought);
    }

    private void onBuyItem()
    {
        if (PaymentModel.initiatePayment(product_id))
        {
            // The client stays blocked until the completion event, whose handler unblocks it
            // before closing.
            Managers.blockedGUI().blockClient();
            ClientEventManagerPayments.onPaymentCompleted += onPaymentCompleted;
        }
    }

    private void onPaymentCompleted(ProductId product_id, bool vip_level_changed)
    {
        ClientEventManagerPayments.onPaymentCompleted -= onPaymentCompleted;
        Managers.blockedGUI().unblockClient();
        // A hot subscription purchase closes every dialog; any other closes only this one. Either
        // way the payment complete dialog follows with the same product id and VIP flag.
        if (BankModel.isProductHotSubscription(product_id))
            Managers.dlgManager().CloseAllDlg();
        else
            closeDlg();
        Managers.dlgManager().addDlgPaymentComplete(product_id, vip_level_changed);
    }

    protected override void onChangeLanguage()
    {
        btn_ok.setName(BaseS.BUY);
        setSubtitle(DialogsS.DLG_BANK_YOU_WILL_GET);
    }

    public void onNextOffer()
    {
        // Stops the countdown of the product being left, since init may start a new one for the
        // next product.
        MonoBehaviourExpands.myStopCoroutine(this, ref coroutine_update_time);
        switch (product_type)
        {
            case ProductType.BASIC_OFFER:
            case ProductType.BASIC_DISPOSABLE_OFFER:
                onNextBasicOffer();
                break;
            case ProductType.HOT_CHEAP_OFFER:
            case ProductType.HOT_EXPENSIVE_OFFER:
                onNextHotOffer();
                break;
            case ProductType.DISPOSABLE_OFFER:
                onNextDisposableOffer();
                break;
            case ProductType.SUBSCRIPTION_HOT:
            case ProductType.SUBSCRIPTION:
                onNextSubscription();
                break;
        }
    }

    public void onPrevOffer()
    {
        MonoBehaviourExpands.myStopCoroutine(this, ref coroutine_update_time);
        switch (product_type)
        {
            case ProductType.BASIC_OFFER:
            case ProductType.BASIC_DISPOSABLE_OFFER:
                onPrevBasicOffer();
                break;
            case ProductType.HOT_CHEAP_OFFER:
            case ProductType.HOT_EXPENSIVE_OFFER:
                onPrevHotOffer();
                break;
            case ProductType.DISPOSABLE_OFFER:
                onPrevDisposableOffer();
                break;
            case ProductType.SUBSCRIPTION_HOT:
            case ProductType.SUBSCRIPTION:
                onPrevSubscription();
                break;
        }
    }

    private void onPrevSubscription()
    {
        // Cycles only through SI_HOT_1 to SI_HOT_4, so going back from SI_HOT_1 gives SI_HOT_4.
        var id = (SubscriptionId)product_id;
        id = id - 1;
        if (id < SubscriptionId.SI_HOT_1)
            id = SubscriptionId.SI_HOT_4;
        init((ProductId)id);
    }

    private void onNextSubscription()
    {
        // Going forward from SI_HOT_4 wraps to SI_HOT_1.
        var id = (SubscriptionId)product_id;
        id = id + 1;
        if (id > SubscriptionId.SI_HOT_4)
            id = SubscriptionId.SI_HOT_1;
        init((ProductId)id);
    }

    private void onNextBasicOffer()
    {
        var is_basic_disposable = BankModel.isProductBasicDisposable(product_id);
        // Basic offers are paged by their disposable tier (BDOI_2 to BDOI_6), so a regular basic
        // product is first mapped to its disposable counterpart.
        var id = (is_basic_disposable) ? (BasicDisposableOfferId)product_id : BankModel.getBasicDisposableByBasic((BasicOfferId)product_id);
        id = id + 1;
        if (id > BasicDisposableOfferId.BDOI_6)
            id = BasicDisposableOfferId.BDOI_2;
        // Shows the disposable variant of the new tier unless it was bought, then the regular one.
        // Example: from PI_BASIC_6, BDOI_6 plus one wraps to BDOI_2; if BDOI_2 is bought, its
        // regular basic product is shown.
        if (!GlobalCache.p_viewer.offers.isBasicDisposableBought(id))
            init((ProductId)id);
        else
            init((ProductId)BankModel.getBasicByBasicDisposable(id));
    }

    private void onPrevBasicOffer()
    {
        var is_basic_disposable = BankModel.isProductBasicDisposable(product_id);
        var id = (is_basic_disposable) ? (BasicDisposableOfferId)product_id : BankModel.getBasicDisposableByBasic((BasicOfferId)product_id);
        id = id - 1;
        if (id < BasicDisposableOfferId.BDOI_2)
            id = BasicDisposableOfferId.BDOI_6;
        // Same choice as onNextBasicOffer. Example: from BDOI_2, going back wraps to BDOI_6.
        if (!GlobalCache.p_viewer.offers.isBasicDisposableBought(id))
            init((ProductId)id);
        else
            init((ProductId)BankModel.getBasicByBasicDisposable(id));
    }

    private void onPrevDisposableOffer()
    {
        var id = (DisposableOfferId)product_id;
        id = id - 1;
        // Disposable offers cycle through DOI_1 to DOI_3.
        if (id < DisposableOfferId.DOI_1)
            id = DisposableOfferId.DOI_3;
        init((ProductId)id);
    }

    private void onNextDisposableOffer()
    {
        var id = (DisposableOfferId)product_id;
        id = id + 1;
        if (id > DisposableOfferId.DOI_3)
            id = DisposableOfferId.DOI_1;
        init((ProductId)id);
    }

    private void onPrevHotOffer()
    {
        var id = (HotOfferId)product_id;
        id = id - 1;
        // Paging stays within the current group of four, cheap or expensive. Going back from
        // HOI_CHEAP_1 gives HOI_CHEAP_4.
        if (product_type == ProductType.HOT_CHEAP_OFFER)
        {
            if (id < HotOfferId.HOI_CHEAP_1)
                id = HotOfferId.HOI_CHEAP_4;
        }
        else
        {
            if (id < HotOfferId.HOI_EXPENSIVE_1)
                id = HotOfferId.HOI_EXPENSIVE_4;
        }
        init((ProductId)id);
    }

    private void onNextHotOffer()
    {
        var id = (HotOfferId)product_id;
        id = id + 1;
        // Going forward from HOI_EXPENSIVE_4 wraps to HOI_EXPENSIVE_1.
        if (product_type == ProductType.HOT_CHEAP_OFFER)
        {
            if (id > HotOfferId.HOI_CHEAP_4)
                id = HotOfferId.HOI_CHEAP_1;
        }
        else
        {
            if (id > HotOfferId.HOI_EXPENSIVE_4)
                id = HotOfferId.HOI_EXPENSIVE_1;
        }
        init((ProductId)id);
    }

    public override void closeDlg()
    {
        // Resets the selection so OnEnable does not re-run init when the closed dialog is shown
        // again.
        product_id = ProductId.PI_DEFAULT;
        base.closeDlg();
    }

    private void OnDisable()
    {
        // Drops a pending payment listener and stops the countdown; a later OnEnable can start
        // them again.
        ClientEventManagerPayments.onPaymentCompleted -= onPaymentCompleted;
        MonoBehaviourExpands.myStopCoroutine(this, ref coroutine_update_time);
    }
}
