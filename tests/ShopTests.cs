/*
 * Drives the bank, payment, limited-offer and chest screens through the shared game that
 * GameFixture starts. It uses the static helpers of StartTests to tap, read text, find objects,
 * step frames and capture the log. Objects are found by paths of names, with dialogs under Dlg.
 * All tests share one running game and its viewer, so the tests that replace the viewer's offers,
 * chests or VIP level put them back in finally blocks.
 */
using System;
using System.Collections.Generic;
using Xunit;
using static Tests.StartTests;

namespace Tests
{
    /// <summary>
    /// The bank's offers, payments through the store stand-in, the limited offer and the chests, on
    /// the server stand-in's shop data; then the rules of what can be bought and the chests' limits.
    /// </summary>
    [Collection("game")]
    public class ShopTests
    {
        /// <summary>
        /// Root paths of the bank dialog and the payment-confirm dialog. find matches each name in
        /// a path against active children.
        /// </summary>
        const string BANK = "Dlg/DlgBuyOffersBasic 1";
        const string CONFIRM = "Dlg/DlgConfirmPayments 1";

        [Fact]
        public void TheBankListsEachKindAndOpensTheConfirmDialog()
        {
            tap("MainMenu/Bank");
            Assert.Equal("Crystal pack 2, first purchase", text(BANK + "/OffersContent/Offer0/Name"));
            Assert.Equal("Crystal pack 3", text(BANK + "/OffersContent/Offer1/Name"));
            Assert.Equal("Bought", text(BANK + "/OffersContent/Offer5/State"));
            // the big hot offers are not on sale: their tab is skipped
            var titles = new List<string>();
            // Four NextItem taps record four tab titles. Hot offers comes third, and PrevItem from
            // Crystals goes back to it.
            for (int i = 0; i < 4; i++) { tap(BANK + "/NextItem"); titles.Add(text(BANK + "/txt_title")); }
            Assert.Equal(new[] { "Subscriptions", "One-time offers", "Hot offers", "Crystals" }, titles);
            tap(BANK + "/PrevItem");
            Assert.Equal("Hot offers", text(BANK + "/txt_title"));

            // The first cheap hot offer opens the confirm dialog, showing its price, goods, VIP
            // points and time left.
            tap(BANK + "/OfferCheapHotContent/Offer0");
            Assert.Equal("Hot offer 1", text(CONFIRM + "/txt_title"));
            Assert.Equal("$1.99", text(CONFIRM + "/ContentDlg/DownCont/Price"));
            Assert.Equal("300 crystals, 1000 gold", text(CONFIRM + "/ContentDlg/BankSuggestions/Goods"));
            Assert.StartsWith("+199 ", text(CONFIRM + "/ContentDlg/BankSuggestions/Vip"));
            Assert.StartsWith("Time left: 01 : ", text(CONFIRM + "/ContentDlg/DownCont/Time"));
            tap(CONFIRM + "/ContentDlg/Arrows/Next");
            Assert.Equal("Hot offer 2", text(CONFIRM + "/txt_title"));
            tap(CONFIRM + "/btn_close");
            tap(BANK + "/btn_close");
        }

        [Fact]
        public void NotPaidGivesNothingAndAPaidPaymentShowsTheGoodsAndTheVipLevel()
        {
            long crystals = GlobalCache.p_viewer.money.crystals;
            Managers.dlgManager().addDlgConfirmPayments(ProductId.PI_HOT_CHEAP_3);
            // Captures output while OK is tapped and frames run until the error dialog appears.
            // With the store refusing, the server receives INITIATE_PAYMENT but never
            // PROCESS_PAYMENT, and the crystals stay as they were.
            string server_log = log(() => { tap(CONFIRM + "/btn_ok"); frames(() => find("Dlg/DlgError 1") != null); });
            Assert.Contains("recv INITIATE_PAYMENT", server_log);
            Assert.DoesNotContain("PROCESS_PAYMENT", server_log);
            Assert.Equal("The store did not take the payment: nothing was bought.", text("Dlg/DlgError 1/txt_subtitle"));
            tap("Dlg/DlgError 1/btn_ok");
            Assert.Equal(crystals, GlobalCache.p_viewer.money.crystals);

            // The flag makes the store accept the payment. It is cleared in finally so that later
            // payments are refused again.
            AppStore.pays_in_test = true;
            try
            {
                tap(CONFIRM + "/btn_ok");
                frames(() => find("Dlg/DlgPaymentComplete 1") != null);
            }
            finally { AppStore.pays_in_test = false; }
            Assert.Null(find(CONFIRM));
            Assert.Equal("Hot offer 3 is yours", text("Dlg/DlgPaymentComplete 1/txt_subtitle"));
            Assert.Equal(crystals + 600, GlobalCache.p_viewer.money.crystals);
            tap("Dlg/DlgPaymentComplete 1/btn_ok");
            Assert.Equal("VIP 1", text("Dlg/DlgVipLevelChanged 1/txt_subtitle"));
            tap("Dlg/DlgVipLevelChanged 1/btn_ok");
            Assert.True(BankModel.isBought(ProductId.PI_HOT_CHEAP_3));
        }

        [Fact]
        public void TheLimitedOfferCountsDownAndIsReportedShownOnce()
        {
            // Opening the limited offer marks it shown in the viewer's offers and sends
            // LIMITED_OFFER_SHOWN. Frames run until the mark is set.
            string server_log = log(() =>
            {
                tap("MainMenu/LimitedOffer");
                frames(() => GlobalCache.p_viewer.offers.isLimitedOfferShown());
            });
            Assert.Contains("recv LIMITED_OFFER_SHOWN", server_log);
            const string DLG = "Dlg/DlgConfirmLimitedOffer 1";
            Assert.Equal("Limited offer 1", text(DLG + "/txt_title"));
            Assert.Equal("$9.99", text(DLG + "/ContentDlg/DownCont/Price"));
            Assert.EndsWith("x10000", text(DLG + "/ContentDlg/PrizeContent/AwardBaseUI_1/TextValue"));
            string time = text(DLG + "/ContentDlg/DownCont/Time");
            Assert.StartsWith("Time left: 01 : ", time);
            frames(() => text(DLG + "/ContentDlg/DownCont/Time") != time);
            tap(DLG + "/btn_close");
            // A second opening reports nothing: the dialog opens and 300 ms pass for any message
            // to be logged, yet no LIMITED_OFFER_SHOWN appears. The next line closes the dialog
            // this opened.
            Assert.DoesNotContain("LIMITED_OFFER_SHOWN", log(() => { tap("MainMenu/LimitedOffer"); System.Threading.Thread.Sleep(300); }));
            tap(DLG + "/btn_close");
        }

        [Fact]
        public void AChestOpensWithAFreeChanceElseShowsWhatIsNeeded()
        {
            Assert.Equal("Free chances: 2/3", text("MainMenu/Chests/Gold/Desc"));
            // Using a free chance sends BUY_CHEST_PRIZES with a one-byte body. Frames then run
            // until the price shows 1000.
            Assert.Contains("recv BUY_CHEST_PRIZES (220) 1 bytes: 00", log(() =>
            {
                tap("MainMenu/Chests/Gold/BtnBuy");
                frames(() => text("MainMenu/Chests/Gold/Price") == "1000");
            }));
            Assert.StartsWith("Free in 00 : 0", text("MainMenu/Chests/Gold/Time"));
            Assert.Equal("Open 3", text("MainMenu/Chests/Gold/BtnBuy/btn_name"));
            // at VIP 0 the gem chest's three a day are bought
            byte saved_level = GlobalCache.p_viewer.vip_info.vip_level;
            try
            {
                GlobalCache.p_viewer.vip_info.vip_level = 0;
                ClientEventManagerBank.onChestPrizeInfo();
                Assert.Equal("Bought today: 3/3", text("MainMenu/Chests/Gem/Desc"));
                tap("MainMenu/Chests/Gem/BtnBuy");
                Assert.Equal("VIP 1 needed", text("Dlg/DlgNeedMoney 1/txt_title"));
                tap("Dlg/DlgNeedMoney 1/btn_close");
            }
            finally
            {
                GlobalCache.p_viewer.vip_info.vip_level = saved_level;
                ClientEventManagerBank.onChestPrizeInfo();
            }
        }

        [Fact]
        public void OffersOnSaleFollowTheirTimesAndOneHotSubscriptionRunsForAll()
        {
            PersonOffers saved = GlobalCache.p_viewer.offers;
            try
            {
                // A fresh PersonOffers replaces the viewer's. Its hot_cheap_end, 600 after now,
                // keeps the cheap hot offers buyable, while the expensive ones are not on sale.
                var offers = GlobalCache.p_viewer.offers = new PersonOffers { hot_cheap_end = MyTime.curTime + 600 };
                offers.bought.AddRange(new[] { ProductId.PI_DISPOSABLE_1, ProductId.PI_DISPOSABLE_2, ProductId.PI_BASIC_DISPOSABLE_4 });
                offers.subscriptions[SubscriptionId.SI_HOT_2] = MyTime.curTime + 2 * 24 * 36000UL - 10;
                Assert.True(BankModel.canBuyHotCheapOffers());
                Assert.False(BankModel.isOnSale(ProductId.PI_HOT_EXPENSIVE_1));
                // With DISPOSABLE_1, DISPOSABLE_2 and BASIC_DISPOSABLE_4 bought, disposable offers
                // can still be bought. Adding DISPOSABLE_3 makes the check false.
                Assert.True(BankModel.canBuyDisposableOffers());
                offers.bought.Add(ProductId.PI_DISPOSABLE_3);
                Assert.False(BankModel.canBuyDisposableOffers());
                // Only SI_HOT_2 has an end time, yet PI_SUBSCRIPTION_HOT_4 counts as bought. A
                // running hot subscription covers the other hot ones but not the plain
                // PI_SUBSCRIPTION_1.
                Assert.True(BankModel.isBought(ProductId.PI_SUBSCRIPTION_HOT_4));
                Assert.False(BankModel.isBought(ProductId.PI_SUBSCRIPTION_1));
                Assert.Equal(1, BankModel.timeToEndCurHotSubscriptions().Days);
                Assert.False(BankModel.isBought(ProductId.PI_BASIC_4));
                Assert.Equal(BasicDisposableOfferId.BDOI_4, BankModel.getBasicDisposableByBasic(BasicOfferId.BOI_4));
                Assert.Equal(ProductType.LIMITED_OFFER, BankModel.productType((ProductId)LimitedOfferId.LOI_2));
                Assert.Equal(ProductType.BASIC_DISPOSABLE_OFFER, BankModel.productType((ProductId)BasicDisposableOfferId.BDOI_6));
            }
            finally { GlobalCache.p_viewer.offers = saved; }
        }

        [Fact]
        public void ChestLimitsFollowTheVipLevelAndFreeGoldWaitsForTheReset()
        {
            HumanPerson viewer = GlobalCache.p_viewer;
            PersonChestPrize saved_chests = viewer.chest_prize;
            byte saved_level = viewer.vip_info.vip_level;
            try
            {
                // levels 0..3 allow 3, 6, 10 and 20 crystal chests a day
                viewer.chest_prize = new PersonChestPrize { crystal_chests_bought_today = 4, free_gold_used = 3, next_gold_reset = MyTime.curTime + 36600 };
                Assert.Equal(1, VipModel.vipLevelForChests(VipModel.crystal_chests_per_day, 6));
                viewer.vip_info.vip_level = 1;
                // At level 1, 6 crystal chests are allowed a day. Buying 3 more on top of 4 would
                // make 7, which is over the limit, and 6 minus 4 leaves 2.
                Assert.False(VipModel.canBuyCrystalChestToday(3));
                Assert.Equal(2, VipModel.crystalChestsLeftToday());
                // the free gold chances are used up: the next comes at the reset, not after the delay
                Assert.False(viewer.chest_prize.hasFreeGoldChest());
                Assert.Equal(1, viewer.chest_prize.timeToFreeChests(ChestGeneralType.CP_GOLD).Hours);
                // With 50 as the second argument, 50 points give level 1 and 49 give level 0. 9000
                // points with a last argument of 1 give level 3.
                Assert.Equal(1, VipModel.nextLevelWithPoints(50, 50, 0));
                Assert.Equal(0, VipModel.nextLevelWithPoints(49, 50, 0));
                Assert.Equal(3, VipModel.nextLevelWithPoints(9000, 50, 1));
            }
            finally { viewer.chest_prize = saved_chests; viewer.vip_info.vip_level = saved_level; }
        }
    }
}
