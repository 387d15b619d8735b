using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace BraraRo.Tests
{
    public class PriceCheckerTests
    {
        /// <summary>
        /// Scans the code; the card that shows is read, then takes the quantity (null: Storno).
        /// </summary>
        static Dictionary<string, string> scan(FrmPriceChecker f, string code, string quantity)
        {
            Dictionary<string, string> card = new Dictionary<string, string>();
            Ui.When<FrmItemDetail>(d =>
            {
                card["code"] = Ui.Text(d, "lbCode");
                card["ean"] = Ui.Text(d, "llEAN");
                card["stock"] = Ui.Text(d, "llStock");
                // Each time the card shows, the digits typed next go into the quantity box.
                TextBox number = Ui.Get<TextBox>(d, "tbNumber");
                Assert.Same(number, d.ActiveControl);
                // All of its text is selected, so the first digit typed replaces the earlier
                // quantity instead of adding to it.
                Assert.Equal(number.Text, number.SelectedText);
                if (quantity == null)
                {
                    Ui.Click(d, "btnStornoInsert");
                    return;
                }
                Ui.Enter(d, "tbNumber", quantity);
                // Read after Enter and set only when a quantity was given, so asking for colour
                // after a Storno scan would throw.
                card["colour"] = Ui.Get<TextBox>(d, "tbNumber").BackColor.Name;
            });
            // Enter on the code opens the card modally, and this call returns once the handler has
            // closed it.
            Ui.Enter(f, "tbCode", code);
            return card;
        }

        static string stock(FrmMain main, string id)
        {
            phCommSync pc = Ui.Field<phCommSync>(main, "pc");
            Dictionary<string, string> ask = new Dictionary<string, string>();
            ask.Add("TASK", "ASKITEM");
            ask.Add("ID", id);
            // The QUANTITY attribute of the first ITEM is the server's current stock, as text.
            return pc.processXML(pc.convertToXml("REQUEST", ask)).GetElementsByTagName("ITEM")[0].Attributes["QUANTITY"].Value;
        }

        [Fact]
        public void StockCheckFindsACardByEanCodeAndGs1Code()
        {
            using (Server srv = new Server().Start())
                Ui.Run(() =>
                {
                    FrmMain main = Server.SyncedMenu();
                    Ui.When<FrmPriceChecker>(f =>
                    {
                        Assert.Equal("Kontrola zásob", Ui.Text(f, "lbCaption"));
                        // An EAN, a card code and a GS1 string each find a card.
                        Assert.Equal("SRB-M8", scan(f, "8594000000011", null)["code"]);
                        Assert.Equal("32", scan(f, "CEM-25", null)["stock"]);
                        // The (01) field holds the 14-digit GTIN 08594000000011, which without its
                        // leading zero is the EAN scanned first; the (10) lot part does not stop
                        // the match, so the same SRB-M8 card shows with its stock of 250.
                        Dictionary<string, string> gs1 = scan(f, "(01)08594000000011(10)LOT1", null);
                        Assert.Equal("8594000000011", gs1["ean"]);
                        Assert.Equal("250", gs1["stock"]);

                        Ui.Enter(f, "tbCode", "NIC-TAKOVEHO");
                        // An unknown code only marks the box light coral.
                        Assert.Equal(Color.LightCoral, Ui.Get<TextBox>(f, "tbCode").BackColor);
                        Ui.Click(f, "btnBack");
                    });
                    Ui.Click(main, "pnlKontrola");
                });
        }

        [Fact]
        public void ReceiptOfTwoCardsIsSavedAndRaisesTheStock()
        {
            using (Server srv = new Server().Start())
                Ui.Run(() =>
                {
                    FrmMain main = Server.SyncedMenu();
                    List<string> lines = new List<string>();
                    Ui.When<FrmSlipHeader>(h =>
                    {
                        // AD001 picks the partner for the receipt; Next then leads on to
                        // FrmPriceChecker, whose handler is already registered.
                        Ui.Enter(h, "tbText", "AD001");
                        Assert.Equal("Alfa stavebniny s.r.o.", Ui.Text(h, "lbFirma"));
                        Ui.Click(h, "btnNext");
                    });
                    Ui.When<FrmPriceChecker>(f =>
                    {
                        // SRB-M8 is scanned twice, once by EAN with 2 and once by code with 3, and
                        // must end as a single line.
                        scan(f, "8594000000011", "2");
                        scan(f, "CEM-25", "1");
                        scan(f, "SRB-M8", "3");
                        foreach (object o in Ui.Get<ListBox>(f, "lbItems").Items) lines.Add(o.ToString());
                        Ui.Click(f, "btnSave");
                    });
                    Ui.Click(main, "pnlPrijem");

                    // Worked example: SRB-M8 gives 2 + 3 = 5 and CEM-25 gives 1, so the list has
                    // two lines.
                    Assert.Equal(2, lines.Count);
                    Assert.Contains("SRB-M8  5 ks  Šroub M8x40 pozinkovaný", lines);
                    Assert.Contains("CEM-25  1 pyt  Cement CEM II 25 kg", lines);
                    Assert.Contains("=== saved PR-0001", srv.Printed());
                    // Stock after the receipt: SRB-M8 250 + 5 = 255 and CEM-25 32 + 1 = 33.
                    Assert.Equal("255", stock(main, "2100000101"));
                    Assert.Equal("33", stock(main, "2300000101"));
                });
        }

        [Fact]
        public void ConsumptionAboveStockWarnsAndLowersTheStock()
        {
            using (Server srv = new Server().Start())
                Ui.Run(() =>
                {
                    FrmMain main = Server.SyncedMenu();
                    string colour = null;
                    Ui.When<FrmPriceChecker>(f =>
                    {
                        // pnlVydej opens the same screen under the Spotřeba caption.
                        Assert.Equal("Spotřeba", Ui.Text(f, "lbCaption"));
                        // 40 is above CEM-25's stock of 32, so the quantity box turns yellow, yet
                        // the save still goes through.
                        colour = scan(f, "CEM-25", "40")["colour"];
                        Ui.Click(f, "btnSave");
                    });
                    Ui.Click(main, "pnlVydej");
                    Assert.Equal("Yellow", colour);
                    Assert.Contains("=== saved VY-0001", srv.Printed());
                    // 32 - 40 = -8, so the consumption is saved even though it takes the stock
                    // below zero.
                    Assert.Equal("-8", stock(main, "2300000101"));
                });
        }

        [Fact]
        public void ChangingTheEanLetsTheNextScanFindTheCard()
        {
            using (Server srv = new Server().Start())
                Ui.Run(() =>
                {
                    FrmMain main = Server.SyncedMenu();
                    string shown = null;
                    Ui.When<FrmPriceChecker>(f =>
                    {
                        Ui.When<FrmItemDetail>(d =>
                        {
                            // llEAN opens FrmNewEAN; its handler types the new barcode and presses
                            // Enter, after which llEAN shows that barcode.
                            Ui.When<FrmNewEAN>(n => Ui.Enter(n, "tbNewValue", "8590000000099"));
                            Ui.Click(d, "llEAN");
                            shown = Ui.Text(d, "llEAN");
                            Ui.Click(d, "btnStornoInsert");
                        });
                        Ui.Enter(f, "tbCode", "KAB-CYKY3");
                        // The new barcode now finds KAB-CYKY3, the card it was given to.
                        Assert.Equal("KAB-CYKY3", scan(f, "8590000000099", null)["code"]);
                        Ui.Click(f, "btnBack");
                    });
                    Ui.Click(main, "pnlKontrola");
                    Assert.Equal("8590000000099", shown);
                });
        }
    }
}
