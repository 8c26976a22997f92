/*
 * Runs a bank dialog that pages through up to five content panels, one per BuyOffersTabs value,
 * showing only those the bank model currently allows. Awake collects the panels, the five basic
 * offer items, the page indicator and the prev/next buttons, and subscribes to the offers event.
 * Start and each offers event fill the basic items, choosing the disposable or the regular product
 * per tier. Every showTab call first rebuilds the list of available tabs, then shows one panel,
 * moves the indicator to its position in that list and sets the matching localized title.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class DlgBuyOffersBasic : DlgBankBase
{
    /// <summary>
    /// Each value doubles as an index into tabs, so it must match the order of the Adds in Awake.
    /// </summary>
    public enum BuyOffersTabs
    {
        BasicOffers = 0,
        FirstTab = BasicOffers,

        SubscriptionHotOffers = 1,
        DisposableOffers = 2,
        CheapHotOffers = 3,
        ExpensiveHotOffers = 4,

        LastTab = ExpensiveHotOffers
    }

    /// <summary>
    /// Indexed by (int)BuyOffersTabs and filled once in Awake, so it holds one panel per enum value
    /// from BasicOffers to ExpensiveHotOffers.
    /// </summary>
    private List<GameObject> tabs = new List<GameObject>();
    /// <summary>
    /// initOffers indexes slots 0 to 4, so at least five OfferBasicUI children are needed, in
    /// hierarchy order for tiers 2 to 6.
    /// </summary>
    private OfferBasicUI[] product_items;
    private SubscriptionUI subscription;
    /// <summary>
    /// Rebuilt by checkAvailableTabs in ascending enum order and always starting with BasicOffers,
    /// which the tab search relies on to stop.
    /// </summary>
    private List<BuyOffersTabs> available_tabs = new List<BuyOffersTabs>();
    private BuyOffersTabs cur_tab;
    /// <summary>
    /// Local x of the next button; the prev button gets the negated value, so the pair sits
    /// symmetrically about the centre.
    /// </summary>
    private const int X_FOR_NEXT_BUTTON_IN_WIDE_SCREEN = 500;
    private const int X_FOR_NEXT_BUTTON_IN_NARROW_SCREEN = 485;
    private DiskAndCircleContUI disk_and_circle_cont;
    private GameObject next_button;
    private GameObject prev_button;

    public DlgBuyOffersBasic()
    {
    }

    protected override void Awake()
    {
        this.product_items = GetComponentsInChildren<OfferBasicUI>();
        this.subscription = GetComponentInChildren<SubscriptionUI>(true);
        this.disk_and_circle_cont = GetComponentInChildren<DiskAndCircleContUI>(true);

        // Add order must follow the enum values, because showTab reads tabs[(int)tab].
        this.tabs.Add(CommonFuncsView.getChildrenByName(this.gameObject, "OffersContent"));
        this.tabs.Add(CommonFuncsView.getChildrenByName(this.gameObject, "SubscriptionHotContent"));
        this.tabs.Add(CommonFuncsView.getChildrenByName(this.gameObject, "OfferDisposableContent"));
        this.tabs.Add(CommonFuncsView.getChildrenByName(this.gameObject, "OfferCheapHotContent"));
        this.tabs.Add(CommonFuncsView.getChildrenByName(this.gameObject, "OfferExpensiveHotContent"));

        this.next_button = CommonFuncsView.getChildrenByName(this.gameObject, "NextItem");
        this.prev_button = CommonFuncsView.getChildrenByName(this.gameObject, "PrevItem");

        // Item contents depend on which disposable tiers were bought, so they are rebuilt whenever
        // the offers data changes.
        ClientEventManagerBank.onOffers += onOffers;

        setPrevNextButtonPosition();

        base.Awake();
    }

    private void setPrevNextButtonPosition()
    {
        var pos = next_button.transform.localPosition;
        if (CommonFuncsView.isScreenWide)
            pos.x = X_FOR_NEXT_BUTTON_IN_WIDE_SCREEN;
        else
            pos.x = X_FOR_NEXT_BUTTON_IN_NARROW_SCREEN;
        next_button.transform.localPosition = pos;

        // Mirrors the next button with y and z kept: on a wide screen next sits at x=500 and prev
        // at x=-500.
        pos.x = -pos.x;
        prev_button.transform.localPosition = pos;
    }

    private void Start()
    {
        initOffers();
    }

    private void initOffers()
    {
        var offers = GlobalCache.p_viewer.offers;
        // The five slots map to tiers 2 to 6. Once the disposable variant of a tier has been
        // bought, the slot falls back to the regular product; until then it offers the disposable
        // one.
        product_items[0].init((offers.isBasicDisposableBought(BasicDisposableOfferId.BDOI_2)) ? ProductId.PI_BASIC_2 : ProductId.PI_BASIC_DISPOSABLE_2);
        product_items[1].init((offers.isBasicDisposableBought(BasicDisposableOfferId.BDOI_3)) ? ProductId.PI_BASIC_3 : ProductId.PI_BASIC_DISPOSABLE_3);
        product_items[2].init((offers.isBasicDisposableBought(BasicDisposableOfferId.BDOI_4)) ? ProductId.PI_BASIC_4 : ProductId.PI_BASIC_DISPOSABLE_4);
        product_items[3].init((offers.isBasicDisposableBought(BasicDisposableOfferId.BDOI_5)) ? ProductId.PI_BASIC_5 : ProductId.PI_BASIC_DISPOSABLE_5);
        product_items[4].init((offers.isBasicDisposableBought(BasicDisposableOfferId.BDOI_6)) ? ProductId.PI_BASIC_6 : ProductId.PI_BASIC_DISPOSABLE_6);
    }

    private void onOffers()
    {
        initOffers();
    }

    protected override void onChangeLanguage()
    {
        // Titles are localized strings, so the current tab's title is set again after a language
        // switch.
        setTitle(cur_tab);
        base.onChangeLanguage();
    }

    private void setTitle(BuyOffersTabs tab)
    {
        switch (tab)
        {
            case BuyOffersTabs.BasicOffers:
                setTitle(DialogsS.DLG_BUY_CRYSTAL_TITLE);
                break;
            case BuyOffersTabs.SubscriptionHotOffers:
                setTitle(DialogsS.DLG_SUBSCRIPTION_TITLE);
                break;
            case BuyOffersTabs.DisposableOffers:
                setTitle(DialogsS.DLG_BUY_DISPOSABLE_OFFERS_TITLE);
                break;
            case BuyOffersTabs.CheapHotOffers:
                setTitle(DialogsS.DLG_BUY_HOT_OFFERS_CHEAP);
                break;
            case BuyOffersTabs.ExpensiveHotOffers:
                setTitle(DialogsS.DLG_BUY_HOT_OFFERS_EXPENSIVE);
                break;
        }
    }

    private void setAllTabActive(bool is_active)
    {
        foreach (var tab in tabs)
            tab.SetActive(is_active);
    }

    /// <summary>
    /// Steps forward, wrapping ExpensiveHotOffers to BasicOffers, and recurses until it reaches a
    /// tab in available_tabs. BasicOffers is always listed, so the search ends within one lap.
    /// Example: with {BasicOffers, CheapHotOffers} available and BasicOffers current, Subscription
    /// and Disposable are skipped and CheapHotOffers is returned.
    /// </summary>
    private BuyOffersTabs getNextActiveTab(BuyOffersTabs cur_tab)
    {
        BuyOffersTabs tab = BuyOffersTabs.BasicOffers;
        if (cur_tab != BuyOffersTabs.ExpensiveHotOffers)
            tab = cur_tab + 1;
        else
            tab = BuyOffersTabs.BasicOffers;
        if (available_tabs.Contains(tab))
            return tab;
        else
            return getNextActiveTab(tab);
    }

    /// <summary>
    /// Mirror of getNextActiveTab, wrapping BasicOffers back to ExpensiveHotOffers. Example: with
    /// {BasicOffers, DisposableOffers} available and BasicOffers current, Expensive and Cheap are
    /// skipped and DisposableOffers is returned.
    /// </summary>
    private BuyOffersTabs getPrevActiveTab(BuyOffersTabs cur_tab)
    {
        BuyOffersTabs tab = BuyOffersTabs.BasicOffers;
        if (cur_tab != BuyOffersTabs.FirstTab)
            tab = cur_tab - 1;
        else
            tab = BuyOffersTabs.ExpensiveHotOffers;
        if (available_tabs.Contains(tab))
            return tab;
        else
            return getPrevActiveTab(tab);
    }

    private void showNextTab()
    {
        // The list is refreshed before the search, so the recursion sees the current availability
        // rather than what was valid when the last tab was shown.
        checkAvailableTabs();
        showTab(getNextActiveTab(cur_tab));
    }

    private void showPrevTab()
    {
        checkAvailableTabs();
        showTab(getPrevActiveTab(cur_tab));
    }

    private void checkAvailableTabs()
    {
        available_tabs.Clear();
        available_tabs.Add(BuyOffersTabs.BasicOffers);
        if (BankModel.canBuyHotSubscription())
            available_tabs.Add(BuyOffersTabs.SubscriptionHotOffers);
        if (BankModel.canBuyDisposableOffers())
            available_tabs.Add(BuyOffersTabs.DisposableOffers);
        if (BankModel.canBuyHotCheapOffers())
            available_tabs.Add(BuyOffersTabs.CheapHotOffers);
        if (BankModel.canBuyHotExpensiveOffers())
            available_tabs.Add(BuyOffersTabs.ExpensiveHotOffers);
        // The indicator shows one element per available tab, so its count follows every refresh.
        disk_and_circle_cont.setElementsCount(available_tabs.Count);
    }

    public void showTab(BuyOffersTabs tab)
    {
        checkAvailableTabs();
        setAllTabActive(false);
        // All panels are hidden first, so exactly one stays visible after the switch.
        tabs[(int)tab].SetActive(true);
        setDiskAndCircleElementActive(tab);
        cur_tab = tab;
        setTitle(cur_tab);
    }

    private void setDiskAndCircleElementActive(BuyOffersTabs tab)
    {
        // The indicator position is the tab's index within available_tabs, not its enum value.
        // Example: with {BasicOffers, CheapHotOffers} available, CheapHotOffers lights element 1.
        disk_and_circle_cont.setElementActive(available_tabs.FindIndex((x) => x == tab));
    }
}
