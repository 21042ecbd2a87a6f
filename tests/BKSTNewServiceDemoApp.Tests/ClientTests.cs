namespace BKSTNewServiceDemoApp.Tests
{
    using BKSTNewServiceDemoApp.Models;
    using BKSTNewServiceDemoApp.Models.Notification;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Xunit;

    public class ClientTests : IClassFixture<StandIn>
    {
        const string Gln = "8680000000017", Key = "KEY-CAG-2026", Gtin = "08680000000101";

        static void ListStock(karekodstok form, string key)
        {
            // Show comes first because PerformClick raises Click only when the button and all its
            // parents are visible and enabled.
            form.Show();
            form.Controls["textBox1"].Text = Gln;
            form.Controls["textBox2"].Text = key;
            // Two GTIN lines, which the window reads one by one through textBox3.Lines.
            form.Controls["textBox3"].Text = Gtin + "\r\n08680000000118";
            ((Button)form.Controls["button1"]).PerformClick();
        }

        static string NewKarekod(string gtin) => "01" + gtin + "21" + Guid.NewGuid().ToString("N").Substring(0, 12);

        static JsonTypeResult Send(string number, string type, string receiver, params string[] karekods)
        {
            // The header is serialized separately from the detail rows, with today's date as
            // yyyy-MM-dd; production passes an empty receiver.
            string header = Operations.GetJson(new { documentNumber = number, documentDate = DateTime.Today.ToString("yyyy-MM-dd"), notificationType = type, receiverGln = receiver });
            return Services.sendNotificationAndDetail(Gln, Key, header, Operations.GetJson(karekods.Select(k => new documentDetail { qrCode = k })));
        }

        /// <summary>
        /// Single needs exactly one status row for the queried karekod; the tests read 1 as in
        /// stock and 0 as not.
        /// </summary>
        static int StockStatus(string karekod) =>
            JsonConvert.DeserializeObject<List<BarcodeStatus>>(Services.getKarekodListStockStatus(Gln, Key, karekod).Data.ToString()).Single().STATUS;

        static string[] Results(karekodstok form) => ((ListBox)form.Controls["listBox1"]).Items.Cast<string>().ToArray();

        [Fact]
        public void Window_ListsProductNamesAndKarekods()
        {
            using (var form = new karekodstok())
            {
                ListStock(form, Key);
                var results = Results(form);
                // The first row is the GTIN and its product name; karekods follow, indented by
                // four spaces.
                Assert.Equal(Gtin + " - Yeşil Kalkan 250 ml", results[0]);
                Assert.Contains("    010868000000010121A1000001", results);
                Assert.Contains("08680000000118 - Toprak Gücü Gübre 5 kg", results);
                Assert.Empty(form.listBox4.Items);
            }
        }

        [Fact]
        public void Window_RenewsARejectedToken()
        {
            string token = ServiceAuthorization.Token;
            // Must be set before the form is built, because the form copies
            // ServiceAuthorization.Token into its token field when it is constructed.
            ServiceAuthorization.Token = "never-issued";
            try
            {
                using (var form = new karekodstok())
                {
                    ListStock(form, Key);
                    // Expects exactly one renewal, logged for the first GTIN, and the form to keep
                    // the new token for the second.
                    Assert.Equal(new object[] { Gtin }, form.listBox4.Items.Cast<object>());
                    Assert.NotEqual("never-issued", form.token);
                    Assert.Contains("    010868000000010121A1000001", Results(form));
                }
            }
            finally { ServiceAuthorization.Token = token; }
        }

        [Fact]
        public void SignIn_GivesATokenTheServiceTakes()
        {
            // Signs in again instead of using the shared token.
            string token = ServiceAuthorization.GetToken();
            Assert.Equal("Yeşil Kalkan 250 ml", Services.getProductNameFromGTIN(Gtin, token).Data.ToString());
        }

        [Fact]
        public void UserInfo_JoinsUserNameAndComment()
        {
            Assert.Equal("YOUR_USERNAME // Deneme kullanıcısı", Operations.GetUserInfo());
        }

        [Fact]
        public void Countries_KeepTheirGuidsAndNames()
        {
            Assert.Contains(Services.GetCountry().Data, c => c.ID_COUNTRY == new Guid("3f2c1a9e-5b7d-4e21-9a0c-8d6e4b2f1c01") && c.COUNTRY_NAME == "Türkiye");
        }

        [Fact]
        public void RegisteredPerson_IsFoundByTaxNumber()
        {
            Assert.Contains("Şükrü Öztürk", Services.GetRegisteredPersonList("12345678901").Data.ToString());
        }

        [Fact]
        public void RegisteredCompany_IsFoundByTaxNumber()
        {
            Assert.Contains(Gln, Services.GetRegisteredCompanyList("1234567890").Data.ToString());
        }

        [Fact]
        public void CompanyName_IsFoundByGln()
        {
            Assert.Equal("Çağ Tarım Ürünleri A.Ş.", Services.getCompanyNameFromGln(Gln).Data.ToString());
        }

        [Fact]
        public void KeyStatus_IsTheCompanysStatus()
        {
            Assert.Contains("Passive", Services.getKeyStatus("KEY-BEREKET-2019").Data.ToString());
        }

        [Fact]
        public void StockList_ListsTheGlnsKarekodsOfTheGtin()
        {
            Assert.Contains("010868000000010121A1000002", Services.getKarekodStockList(Gln, Key, Gtin).Data.ToString());
        }

        [Fact]
        public void StockStatus_TellsWhetherTheKarekodIsInStock()
        {
            Assert.Equal(1, StockStatus("010868000000010121A1000001"));
            Assert.Equal(0, StockStatus(NewKarekod(Gtin)));
        }

        [Fact]
        public void WrongKey_IsRefusedWithItsReason()
        {
            // This key belongs to another Gln, so the answer fails and its message names Gln; the
            // window shows the same message indented.
            var answer = Services.getKarekodStockList(Gln, "KEY-GUNESLI-2026", Gtin);
            Assert.False(answer.Result);
            Assert.Contains("Key is not the key of GLN " + Gln, answer.Message);
            using (var form = new karekodstok())
            {
                ListStock(form, "KEY-GUNESLI-2026");
                Assert.Contains("    " + answer.Message, Results(form));
            }
        }

        [Fact]
        public void Notifications_MoveStockAndAreListedWithTheirDetail()
        {
            // The production gets a "P-" prefix so that it and the sale carry different numbers,
            // and only the sale's number is searched for below.
            string karekod = NewKarekod("08680000000125"), number = Guid.NewGuid().ToString("N");
            Assert.True(Send("P-" + number, "PRODUCTION", "", karekod).Result);
            Assert.Equal(1, StockStatus(karekod));
            // Selling to another Gln takes the karekod out of stock, moving its status from 1 to
            // 0.
            var sale = Send(number, "SALE", "8680000000024", karekod);
            Assert.True(sale.Result, sale.Message);
            Assert.Equal(0, StockStatus(karekod));

            // Sent notifications are looked up by the sender's number from today to tomorrow;
            // received ones by the receiver's own Gln and key from yesterday to today, with empty
            // filters.
            var sent = Services.getTransactionList(Gln, Key, number, DateTime.Today, DateTime.Today.AddDays(1), "SALE");
            var received = Services.getReceivedTransactionList("8680000000024", "KEY-GUNESLI-2026", "", DateTime.Today.AddDays(-1), DateTime.Today, "");
            Assert.Contains(number, sent.Data.ToString());
            Assert.Contains(number, received.Data.ToString());
            Assert.Contains(karekod, Services.getTransactionListDetail(Gln, Key, sale.Data.ToString()).Data.ToString());
        }

        [Fact]
        public void RejectedNotification_ChangesNoStockAndListsEachWrongRow()
        {
            string fresh = NewKarekod(Gtin);
            // One fresh row and two refused rows: one under another GTIN and one already in stock.
            var answer = Send("R-1", "PRODUCTION", "", fresh, NewKarekod("08680000009999"), "010868000000010121A1000001");
            Assert.False(answer.Result);
            // Expects one error line per refused row, and the fresh karekod still out of stock, so
            // none of the notification was applied.
            Assert.Equal(2, Operations.GetErrorMessage(answer.Data).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length);
            Assert.Equal(0, StockStatus(fresh));
        }

        [Fact]
        public void TransactionDetail_IsNullWhenTheRequestFails()
        {
            string token = ServiceAuthorization.Token;
            ServiceAuthorization.Token = "never-issued";
            try { Assert.Null(Services.getTransactionListDetail(Gln, Key, "1")); }
            finally { ServiceAuthorization.Token = token; }
        }
    }
}
