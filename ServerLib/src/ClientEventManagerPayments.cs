using System;

/// <summary>
/// Events of payments for real money; raised on the main thread.
/// </summary>
public static class ClientEventManagerPayments
{
    public static Action<ProductId, bool> onPaymentCompleted;
}
