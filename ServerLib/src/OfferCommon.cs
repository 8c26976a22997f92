using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// What the bank's offers share: their names, colours and the countdown to their end.
/// </summary>
public static class OfferCommon
{
    /// <summary>
    /// The kind's name and the product's number within its kind (its id's last digits).
    /// </summary>
    public static string productName(ProductId product_id)
    {
        int number = (int)product_id % 100;
        switch (BankModel.productType(product_id))
        {
            case ProductType.BASIC_OFFER: return string.Format(DialogsS.BANK_PRODUCT_BASIC, number);
            case ProductType.BASIC_DISPOSABLE_OFFER: return string.Format(DialogsS.BANK_PRODUCT_BASIC_DISPOSABLE, number);
            case ProductType.HOT_CHEAP_OFFER:
            case ProductType.HOT_EXPENSIVE_OFFER: return string.Format(DialogsS.BANK_PRODUCT_HOT, number);
            case ProductType.SUBSCRIPTION: return DialogsS.BANK_PRODUCT_SUBSCRIPTION;
            case ProductType.SUBSCRIPTION_HOT: return string.Format(DialogsS.BANK_PRODUCT_SUBSCRIPTION_HOT, number);
            case ProductType.DISPOSABLE_OFFER: return string.Format(DialogsS.BANK_PRODUCT_DISPOSABLE, number);
            case ProductType.LIMITED_OFFER: return string.Format(DialogsS.BANK_PRODUCT_LIMITED, number);
            default: return product_id.ToString();
        }
    }

    public static Color boughtColor()
    {
        return Color.gray;
    }

    /// <summary>
    /// Hot offers are red, subscriptions and one-time offers blue, the rest green; is_light half
    /// transparent.
    /// </summary>
    public static Color getSpriteColor(ProductId product_id, bool is_light)
    {
        Color c;
        switch (BankModel.productType(product_id))
        {
            case ProductType.HOT_CHEAP_OFFER:
            case ProductType.HOT_EXPENSIVE_OFFER: c = new Color(1f, 0f, 0f); break;
            case ProductType.SUBSCRIPTION:
            case ProductType.SUBSCRIPTION_HOT:
            case ProductType.DISPOSABLE_OFFER:
            case ProductType.BASIC_DISPOSABLE_OFFER: c = new Color(0f, 0f, 1f); break;
            default: c = Color.green; break;
        }
        if (is_light)
            c.a = 0.5f;
        return c;
    }

    /// <summary>
    /// Shows the time left every second; when it ends, on_end runs.
    /// </summary>
    public static IEnumerator updateTimeToEnd(tk2dTextMesh tm_timer, Func<TimeSpan> time_to_end, Action on_end)
    {
        while (true)
        {
            TimeSpan ts = time_to_end();
            if (ts <= TimeSpan.Zero)
            {
                on_end();
                yield break;
            }
            tm_timer.text = string.Format(DialogsS.DLG_BANK_TIME_LEFT, TimeStringFormatFactory.getHoursTimer(ts));
            yield return new WaitForSeconds(1f);
        }
    }
}
