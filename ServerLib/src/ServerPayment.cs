/*
 * Sends purchase commands to the main server. Normal and dev payment starts send the product id as
 * a 16-bit value, and the limited-offer notice carries no payload. processPayment sends the three
 * purchase strings.
 */
using System;
using UnityEngine;

public class ServerPayment
{

		public static bool initiatePayment(ProductId product_id)
		{
				ByteArray bytes = new ByteArray();
				bytes.writeShort((Int16)product_id);
				return Send.call(CommandFromClient.INITIATE_PAYMENT, bytes);
		}

		public static bool initiatePaymentDev(ProductId product_id)
		{
				ByteArray bytes = new ByteArray();
				bytes.writeShort((Int16)product_id);
				return Send.call(CommandFromClient.INITIATE_PAYMENT_DEV, bytes);
		}

		public static bool limitedOfferShown()
		{
				return Send.call_nodata(CommandFromClient.LIMITED_OFFER_SHOWN);
		}

		public static bool processPayment(string unity_purchase_id, string json, string signature)
		{
				Dbg.logFormat("PaymentServer.processPayment( unity_purchase_id {0}  json {1}  signature {2} )", unity_purchase_id, json, signature);
				ByteArray bytes = new ByteArray();
				// The strings go in a fixed order: purchase id, json, then signature; the log line
				// above prints all three.
				bytes.writeString(unity_purchase_id);
				bytes.writeString(json);
				bytes.writeString(signature);
				return Send.call(CommandFromClient.PROCESS_PAYMENT, bytes);
		}
}
