/// <summary>
/// Payments for real money: the server starts a payment (INITIATE_PAYMENT, PAYMENT_INITIATED), the
/// app store takes it, and the store's paid receipt goes to the server (PROCESS_PAYMENT), which
/// gives the goods (PAYMENT_COMPLETED). A payment the store does not take gives nothing.
/// </summary>
public static class PaymentModel
{
    public static bool initiatePayment(ProductId product_id)
    {
        Dbg.logFormat("PaymentModel.initiatePayment( {0} )", product_id);
        return ServerPayment.initiatePayment(product_id);
    }

    public static void limitedOfferShown()
    {
        ServerPayment.limitedOfferShown();
    }

    /// <summary>
    /// Runs on the main thread, once the server has started the payment.
    /// </summary>
    public static void onPaymentInitiated(ProductId product_id)
    {
        AppStore.purchase(product_id.ToString(), onStorePaid, onStoreNotPaid);
    }

    static void onStorePaid(string purchase_id, string json, string signature)
    {
        ServerPayment.processPayment(purchase_id, json, signature);
    }

    static void onStoreNotPaid(string product)
    {
        Dbg.logFormat("PaymentModel.onStoreNotPaid( {0} )", product);
        Managers.blockedGUI().unblockClient();
        Managers.dlgManager().addDlgError(DialogsS.DLG_PAYMENT_NOT_PAID_TITLE, DialogsS.DLG_PAYMENT_NOT_PAID, BaseS.OK, null, false);
    }

    public static void onPaymentCompleted(ProductId product_id, bool vip_level_changed)
    {
        Dbg.logFormat("PaymentModel.onPaymentCompleted( {0}, vip_level_changed {1} )", product_id, vip_level_changed);
        if (ClientEventManagerPayments.onPaymentCompleted != null)
            ClientEventManagerPayments.onPaymentCompleted(product_id, vip_level_changed);
    }
}
