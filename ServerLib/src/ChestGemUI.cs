/*
 * Draws the gem chest slot of the chest prize screen, choosing one of three states: locked below
 * the level limit, free, or paid. draw reads the viewer's level and VIP allowances and stores
 * has_level and has_vip, which onBuyDown later passes to the buy prompt, so a buy press relies on
 * the last draw. Only the paid state sets a price from chest_prize and starts the time-check
 * coroutine.
 */
using UnityEngine;
using System;

public class ChestGemUI : ChestPrizeBaseUI
{
    /// <summary>
    /// Only the paid branch updates this flag, so after a locked or free draw it keeps its value
    /// from an earlier draw.
    /// </summary>
    bool has_vip;
    bool has_level;

    protected sealed override void draw()
    {
        // Below level 10 the chest shows as free but the button stays off, and the level flag is
        // passed on to the buy prompt.
        has_level = GlobalCache.p_viewer.hasNeededLevel(10);

        if (has_level == false)
        {
            setFreeDesc(DialogsS.DLG_CHEST_PRIZE_FREE_CHANCE);
            setBtnNameFree();
            setPriceFree();
            setButtonActive(false);
            setActiveParticles(false);

            // Unlike the paid branch, prize_type is left unchanged here and no time-check
            // coroutine is started.
            setNoTime();
        }
        else
        {
            if (hasFreeChests() == true)
            {
                setFree();
            }
            else
            {
                // Same rule as the crystal chest: the leftover VIP allowance stands in once the
                // daily VIP purchase is spent.
                has_vip = VipModel.canBuyGemChestToday(3);
                var vip_chests_left = VipModel.gemChestsLeftToday();
                if (has_vip == false && vip_chests_left > 0)
                {
                    setBtnName(vip_chests_left);
                    has_vip = true;
                    prize_type = ChestPrizeType.CHEST_PRIZE_LEFTOVERS_GEM;
                }
                else
                {
                    setBtnName(3);
                    prize_type = ChestPrizeType.CHEST_PRIZE_ONE_GEM;
                }

                var person = GlobalCache.p_viewer;
                var price = (int)chest_prize.priceOfGemChests(true);
                // The gem chest's price is checked against crystal money.
                var can_buy = person.hasCrystalMoney(price, false);
                setPrice(price, can_buy);
                // Both money and VIP permission are needed: a price of 50 with 40 crystals keeps
                // the button off even when has_vip is true.
                setButtonActive(can_buy && has_vip);
                setDesc(DialogsS.DLG_CHEST_PRIZE_PAID_CHANCES, chest_prize.gem_chests_bought_today, person.vip_info.maxGemChestsPerDay(), has_vip);
                setActiveParticles(false);
                startCheckTimeCoroutine();
            }
        }
    }

    protected sealed override void setFree()
    {
        base.setFree();
        prize_type =  ChestPrizeType.CHEST_PRIZE_FREE_GEM;
        setFreeDesc(DialogsS.DLG_CHEST_PRIZE_FREE_CHANCE);
        setBtnNameFree();
    }

    protected sealed override TimeSpan timeToFreeChests()
    {
        return chest_prize.timeToFreeChests(ChestGeneralType.CP_GEM);
    }

    protected sealed override bool hasFreeChests()
    {
        return chest_prize.hasFreeGemChest();
    }

    protected sealed override void onBuyDown(tk2dUIItem uiitem)
    {
        // Unlike the crystal chest, the prompt also receives the pressed item and the level flag.
        drawWhatsNeedGem(true, has_vip, uiitem, has_level);
    }

    protected sealed override void onChangeLanguage()
    {
        setTitle(DialogsS.DLG_CHEST_PRIZE_STONES_CHEST);
    }
}
