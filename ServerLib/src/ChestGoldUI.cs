/*
 * Sets up the gold chest button, showing either free chances or a fixed paid price of 1000 gold.
 * Each draw also restarts a coroutine that waits until the next gold reset and then switches the
 * button to its free state. OnDisable stops that coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

public class ChestGoldUI : ChestPrizeBaseUI
{
    Coroutine wait_free_gold_reset_coroutine;

    protected override void OnDisable()
    {
        base.OnDisable();
        // A disabled object cannot keep running coroutines, so the reset wait is dropped here and
        // restarted by the next draw.
        MonoBehaviourExpands.myStopCoroutine(this, ref wait_free_gold_reset_coroutine);
    }

    protected sealed override void draw()
    {
        if (hasFreeChests() == true)
        {
            setFree();
        }
        else
        {
            prize_type = ChestPrizeType.CHEST_PRIZE_ONE_GOLD;
            var can_buy = GlobalCache.p_viewer.hasGoldMoney(1000, false);
            setButtonActive(can_buy);
            setEmptyDesc();
            setPrice(1000, can_buy);
            setBtnName(3);
            setActiveParticles(false);
            startCheckTimeCoroutine();
        }

        // StartCoroutine cannot run on an inactive object, so the wait is only scheduled while
        // active. The previous wait is stopped first so that only one runs at a time.
        if (gameObject.activeInHierarchy == true)
        {
            MonoBehaviourExpands.myStopCoroutine(this, ref wait_free_gold_reset_coroutine);
	        wait_free_gold_reset_coroutine = StartCoroutine(waitFreeGoldResetCoroutine());
        }
    }

	protected sealed override void setFree()
    {
        base.setFree();
        prize_type = ChestPrizeType.CHEST_PRIZE_FREE_GOLD;
        // Free chances left out of 3: one used chance gives 2, shown as 2 of 3.
        var available = (byte)(3 - chest_prize.freeGoldChances());
        setDesc(DialogsS.DLG_CHEST_PRIZE_GOLD_FREE_CHANCES, available, 3, true);
        setBtnNameFree();
    }

	IEnumerator waitFreeGoldResetCoroutine()
    {
        // The wait is the time from now until the next gold reset. After it, setFree is called
        // directly, without checking hasFreeChests.
        var ts = chest_prize.timeOfNextGoldReset() - MyTime.Now;
        yield return new WaitForSeconds((float)ts.TotalSeconds);
        setFree();
    }

    protected sealed override TimeSpan timeToFreeChests()
    {
        return chest_prize.timeToFreeChests(ChestGeneralType.CP_GOLD);
    }

    protected sealed override bool hasFreeChests()
    {
        return chest_prize.hasFreeGoldChest();
    }

    protected sealed override void onBuyDown(tk2dUIItem uiitem)
    {
        drawWhatsNeedGold(true);
    }

    protected sealed override void onChangeLanguage()
    {
        setTitle(DialogsS.DLG_CHEST_PRIZE_GOLD_CHEST);
    }
}
