/*
 * Groups connection state for marketplace, payment gateway and e-tax mail services: each service
 * has a Connected flag and, except EtaxGmailConnected, a list of connection records.
 * OpenPlatformConnection describes one linked shop and PaymentConnection one payment account.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Dallanix.Data.Models
{
    public class Connect
    {
        /// <summary>
        /// Each flag is a separate property; nothing here keeps it in step with whether its list is
        /// null or empty.
        /// </summary>
        public bool LazadaConnected { get; set; }
        public List<OpenPlatformConnection> LazadaConnections { get; set; }
        public bool ShopeeConnected { get; set; }
        public List<OpenPlatformConnection> ShopeeConnections { get; set; }
        public bool TikTokShopConnected { get; set; }
        public List<OpenPlatformConnection> TikTokShopConnections { get; set; }
        public bool StripeConnected { get; set; }
        public List<PaymentConnection> StripeConnections { get; set; }
        public bool OmiseConnected { get; set; }
        public List<PaymentConnection> OmiseConnections { get; set; }
        public bool KapiQrPaymentConnected { get; set; }
        public List<PaymentConnection> KapiQrPaymentConnections { get; set; }
        public bool EtaxGmailConnected { get; set; }
    }

    public class OpenPlatformConnection
    {       
        public DateTime CreateOn { get; set; }
        public DateTime ReauthorizeOn { get; set; }
        public long CreateBy { get; set; }
        public string PlatformName { get; set; }
        public string ShopId { get; set; }
        /// <summary>
        /// The shop is identified by the string ShopId, while PaymentChannelId links it to a
        /// payment channel by numeric id.
        /// </summary>
        public long PaymentChannelId { get; set; }
        public string ShopName { get; set; }
        public string ShopLogo { get; set; }
    }
    public class PaymentConnection
    {
        public DateTime CreateOn { get; set; }
        public long CreateBy { get; set; }
        public string GatewayName { get; set; }
        public string AccountId { get; set; }
        public bool OnboardingSuccess { get; set; }
        public bool KycSuccess { get; set; }
    }

}
