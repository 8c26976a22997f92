using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One chest: its title, chances, price, time to the next free chest and its open button. A press on
/// the button when it is off shows what is needed; a tap when it is on opens the chest
/// (BUY_CHEST_PRIZES of prize_type). Redrawn when the chests' data or the money change.
/// </summary>
public abstract class ChestPrizeBaseUI : MonoBehaviour
{
    protected ChestPrizeType prize_type;
    protected PersonChestPrize chest_prize { get { return GlobalCache.p_viewer.chest_prize; } }

    tk2dTextMesh tm_title;
    tk2dTextMesh tm_desc;
    tk2dTextMesh tm_price;
    tk2dTextMesh tm_time;
    ButtonScript btn_buy;
    GameObject go_particles;
    Coroutine check_time_coroutine;

    protected virtual void Awake()
    {
        tm_title = transform.Find("Title").GetComponent<tk2dTextMesh>();
        tm_desc = transform.Find("Desc").GetComponent<tk2dTextMesh>();
        tm_price = transform.Find("Price").GetComponent<tk2dTextMesh>();
        tm_time = transform.Find("Time").GetComponent<tk2dTextMesh>();
        btn_buy = transform.Find("BtnBuy").GetComponent<ButtonScript>();
        go_particles = transform.Find("Particles").gameObject;
        btn_buy.action_click += onBuy;
        btn_buy.onDownUIItem += onBuyDown;
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
    }

    protected virtual void OnEnable()
    {
        ClientEventManagerBank.onChestPrizeInfo += draw;
        ClientEventManagerMain.onViewerMoney += onViewerMoney;
        draw();
    }

    protected virtual void OnDisable()
    {
        ClientEventManagerBank.onChestPrizeInfo -= draw;
        ClientEventManagerMain.onViewerMoney -= onViewerMoney;
        MonoBehaviourExpands.myStopCoroutine(this, ref check_time_coroutine);
    }

    void onViewerMoney(MoneyInfo money)
    {
        draw();
    }

    void onBuy()
    {
        Dbg.logFormat("ChestPrizeBaseUI.onBuy()   {0}", prize_type);
        ServerPerson.buyChestPrizes(prize_type);
    }

    protected abstract void draw();
    protected abstract TimeSpan timeToFreeChests();
    protected abstract bool hasFreeChests();
    protected abstract void onBuyDown(tk2dUIItem uiitem);
    protected abstract void onChangeLanguage();

    protected virtual void setFree()
    {
        setPriceFree();
        setButtonActive(true);
        setActiveParticles(true);
        setNoTime();
    }

    protected void setTitle(string title) { tm_title.text = title; }
    protected void setBtnName(int chests_count) { btn_buy.setName(string.Format(DialogsS.DLG_CHEST_PRIZE_OPEN, chests_count)); }
    protected void setBtnNameFree() { btn_buy.setName(DialogsS.DLG_CHEST_PRIZE_OPEN_FREE); }
    protected void setButtonActive(bool is_active) { btn_buy.setInteractive(is_active); }
    protected void setActiveParticles(bool is_active) { go_particles.SetActive(is_active); }
    protected void setFreeDesc(string desc) { tm_desc.text = desc; }
    protected void setEmptyDesc() { tm_desc.text = string.Empty; }
    protected void setPriceFree() { tm_price.text = DialogsS.DLG_CHEST_PRIZE_PRICE_FREE; }
    protected void setNoTime() { tm_time.gameObject.SetActive(false); }

    /// <summary>
    /// Chances out of the maximum; shown red without the VIP level for more.
    /// </summary>
    protected void setDesc(string format, int chances, int max_chances, bool has_vip)
    {
        tm_desc.text = string.Format(format, chances, max_chances);
        tm_desc.color = has_vip ? Color.white : new Color(1f, 0f, 0f);
    }

    protected void setPrice(int price, bool can_buy)
    {
        tm_price.text = price.ToString();
        tm_price.color = can_buy ? Color.white : new Color(1f, 0f, 0f);
    }

    protected void startCheckTimeCoroutine()
    {
        tm_time.gameObject.SetActive(true);
        MonoBehaviourExpands.myStopCoroutine(this, ref check_time_coroutine);
        if (gameObject.activeInHierarchy)
            check_time_coroutine = StartCoroutine(checkTimeCoroutine());
    }

    /// <summary>
    /// Counts down to the next free chest each second, then draws the chest again.
    /// </summary>
    IEnumerator checkTimeCoroutine()
    {
        while (true)
        {
            tm_time.text = string.Format(DialogsS.DLG_CHEST_PRIZE_NEXT_FREE, TimeStringFormatFactory.getHoursTimer(timeToFreeChests()));
            yield return new WaitForSeconds(1f);
            if (timeToFreeChests() <= TimeSpan.Zero)
            {
                check_time_coroutine = null;
                draw();
                yield break;
            }
        }
    }

    protected void drawWhatsNeedGold(bool show_dlg)
    {
        GlobalCache.p_viewer.hasGoldMoney(ChestPrizeConsts.PRICE_OF_GOLD_CHESTS_1, show_dlg);
    }

    /// <summary>
    /// Without the VIP level for more chests today, the level is what is needed; else the crystals.
    /// </summary>
    protected void drawWhatsNeedCrystal(bool show_dlg, bool has_vip)
    {
        if (!has_vip)
            needVip(VipModel.crystal_chests_per_day, chest_prize.crystal_chests_bought_today, show_dlg);
        else
            GlobalCache.p_viewer.hasCrystalMoney((int)chest_prize.priceOfCrystalChests(true), show_dlg);
    }

    /// <summary>
    /// Below the gem chest's level a tooltip on the button says so; then as for crystal chests.
    /// </summary>
    protected void drawWhatsNeedGem(bool show_dlg, bool has_vip, tk2dUIItem uiitem, bool has_level)
    {
        if (!has_level)
            Managers.tipManager().AddTooltipInfo(string.Format(DialogsS.DLG_CHEST_PRIZE_NEED_LEVEL, 10), uiitem);
        else if (!has_vip)
            needVip(VipModel.gem_chests_per_day, chest_prize.gem_chests_bought_today, show_dlg);
        else
            GlobalCache.p_viewer.hasCrystalMoney((int)chest_prize.priceOfGemChests(true), show_dlg);
    }

    void needVip(System.Collections.Generic.List<int> chests_per_day, int bought_today, bool show_dlg)
    {
        if (show_dlg)
            Managers.dlgManager().AddDlgNeedVip(VipModel.vipLevelForChests(chests_per_day, bought_today + ChestPrizeConsts.CHESTS_COUNT_1), DialogsS.DLG_CHEST_PRIZE_NEED_VIP, DlgNeedMoney.VipDlgId.DEFAULT);
    }
}
