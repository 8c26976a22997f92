/*
 * Sets up the crystal chest button, choosing between a free chest and a paid one. For a paid
 * chest, draw decides whether the VIP daily allowance or its leftovers apply, then sets the price,
 * the button state and the description. The has_vip value that draw settles is kept for onBuyDown.
 */
using UnityEngine;
using System;

public class ChestCrystalUI : ChestPrizeBaseUI
{
    bool has_vip;

    protected sealed override void draw()
    {
        if (hasFreeChests() == true)
        {
            setFree();
        }
        else
        {
            has_vip = VipModel.canBuyCrystalChestToday(3);
            var vip_chests_left = VipModel.crystalChestsLeftToday();
            // Example: canBuyCrystalChestToday(3) false with 2 chests left gives a button showing
            // 2 and the leftovers prize type. With 0 left, has_vip stays false, so the button
            // stays inactive.
            if (has_vip == false && vip_chests_left > 0)
            {
                setBtnName(vip_chests_left);
                has_vip = true;
                prize_type = ChestPrizeType.CHEST_PRIZE_LEFTOVERS_CRYSTAL;
            }
            else
            {
                setBtnName(3);
                prize_type = ChestPrizeType.CHEST_PRIZE_ONE_CRYSTAL;
            }

            var person = GlobalCache.p_viewer;
            var price = (int)chest_prize.priceOfCrystalChests(true);
            var can_buy = person.hasCrystalMoney(price, false);
            setPrice(price, can_buy);
            // The button needs both enough crystals for price and a VIP allowance.
            setButtonActive(can_buy && has_vip);
            setDesc(DialogsS.DLG_CHEST_PRIZE_PAID_CHANCES, chest_prize.crystal_chests_bought_today, person.vip_info.maxCrystalChestsPerDay(), has_vip);
            setActiveParticles(false);
            startCheckTimeCoroutine();
        }
    }

    protected sealed override void setFree()
    {
        base.setFree();
        prize_type = ChestPrizeType.CHEST_PRIZE_FREE_CRYSTAL;
        setFreeDesc(DialogsS.DLG_CHEST_PRIZE_FREE_CHANCE);
        setBtnNameFree();
    }

    protected sealed override TimeSpan timeToFreeChests()
    {
        return chest_prize.timeToFreeChests(ChestGeneralType.CP_CRYSTAL);
    }

    protected sealed override bool hasFreeChests()
    {
        return chest_prize.hasFreeCrystalChest();
    }

    protected sealed override void onBuyDown(tk2dUIItem uiitem)
    {
        // has_vip is the value draw last computed.
        drawWhatsNeedCrystal(true, has_vip);
    }

    protected sealed override void onChangeLanguage()
    {
        setTitle(DialogsS.DLG_CHEST_PRIZE_CRYSTAL_CHEST);
    }
}
