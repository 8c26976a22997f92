// Stand-in for the app store (headless): no store is here, so every purchase is answered "not paid"
// and no goods are given. Only a test's own code may set pays_in_test; nothing else turns paying on.
using System;
using System.Collections.Generic;

public static class AppStore
{
    public static bool pays_in_test;

    static readonly HashSet<string> paid_receipts = new HashSet<string>();
    static int last_purchase;

    // Answers at once: on_paid(purchase id, receipt json, signature) or on_not_paid(product).
    public static void purchase(string product, Action<string, string, string> on_paid, Action<string> on_not_paid)
    {
        if (!pays_in_test)
        {
            Console.WriteLine("AppStore: {0} not paid", product);
            on_not_paid(product);
            return;
        }
        string purchase_id = "test-" + System.Threading.Interlocked.Increment(ref last_purchase);
        string json = "{\"product\":\"" + product + "\",\"purchase\":\"" + purchase_id + "\"}";
        lock (paid_receipts) paid_receipts.Add(purchase_id + json);
        Console.WriteLine("AppStore: {0} paid in a test ({1})", product, purchase_id);
        on_paid(purchase_id, json, "test");
    }

    // The server's check of a receipt: true once for each receipt this store gave for a payment.
    public static bool verify(string purchase_id, string json, string signature)
    {
        lock (paid_receipts) return paid_receipts.Remove(purchase_id + json);
    }
}
