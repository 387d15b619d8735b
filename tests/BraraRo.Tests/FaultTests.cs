using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace BraraRo.Tests
{
    public class FaultTests
    {
        [Fact]
        public void HeaderLookupThatFailsClearsTheEarlierPartnerAndTurnsCoral()
        {
            using (Server srv = new Server().Start())
                Ui.Run(() =>
                {
                    FrmMain main = Server.SyncedMenu();
                    Ui.When<FrmSlipHeader>(h =>
                    {
                        // AD001 resolves to a single partner, whose value the header then shows in
                        // lbDIC.
                        Ui.Enter(h, "tbText", "AD001");
                        Assert.Equal("CZ25512345", Ui.Text(h, "lbDIC"));
                        // NIKDO matches no partner, so the lookup must blank the labels that AD001
                        // filled and mark the box light coral instead of keeping the earlier
                        // partner.
                        Ui.Enter(h, "tbText", "NIKDO");
                        Assert.Equal("", Ui.Text(h, "lbDIC"));
                        Assert.Equal("", Ui.Text(h, "lbFirma"));
                        Assert.Equal(Color.LightCoral, Ui.Get<TextBox>(h, "tbText").BackColor);
                        // The earlier partner is gone, so Next asks before a document without one.
                        string asked = null;
                        // Registered before btnNext, because the dialog is modal and the click
                        // returns only after this handler has answered No; btnBack then closes the
                        // header so that the pnlPrijem click can return.
                        Ui.When<FrmDialog>(d => { asked = Ui.Text(d, "lbCaption"); Ui.Click(d, "btnNo"); });
                        Ui.Click(h, "btnNext");
                        Assert.Equal("Není vybrán partner", asked);
                        Ui.Click(h, "btnBack");
                    });
                    // Opens the receipt header; the handler above runs once it shows, and this
                    // call returns when the header has closed.
                    Ui.Click(main, "pnlPrijem");
                });
        }

        [Fact]
        public void ChoiceListStillOpensAfterALookupWithSeveralPartners()
        {
            using (Server srv = new Server().Start())
                Ui.Run(() =>
                {
                    FrmMain main = Server.SyncedMenu();
                    int rows = 0;
                    Ui.When<FrmSlipHeader>(h =>
                    {
                        // Registered first, because entering a name shared by several partners
                        // opens the choice list from within the next Enter.
                        Ui.When<FrmChoose>(c =>
                        {
                            Panel list = Ui.Get<Panel>(c, "pnlList");
                            rows = list.Controls.Count;
                            // A new search releases the rows it replaces.
                            Control first = list.Controls[0];
                            // Narrowing the search to Beta rebuilds pnlList, so the row control
                            // held from before must already be disposed; the click then goes to
                            // the first child of the last remaining row, which picks that partner.
                            Ui.Enter(c, "tbSearch", "Beta");
                            Assert.True(first.IsDisposed);
                            Ui.Click(list.Controls[list.Controls.Count - 1].Controls[0]);
                        });
                        Ui.Enter(h, "tbText", "Beta obchod a.s.");
                        // lbObec carries a seven-character prefix before the town, which
                        // Substring(7) drops.
                        Assert.Equal("Olomouc", Ui.Text(h, "lbObec").Substring(7));

                        // A second lookup through btnFind must still open the choice list; its
                        // handler only backs out.
                        Ui.When<FrmChoose>(c => Ui.Click(c, "btnBack"));
                        Ui.Click(h, "btnFind");
                        Ui.Click(h, "btnBack");
                    });
                    Ui.Click(main, "pnlPrijem");
                    // The two rows counted come from the lookup of the full name, before the
                    // search narrowed the list.
                    Assert.Equal(2, rows);
                });
        }

        [Fact]
        public void EanChangeWithoutServerShowsOneError()
        {
            using (Server srv = new Server().Start())
                Ui.Run(() =>
                {
                    FrmMain main = Server.SyncedMenu();
                    int errors = 0;
                    Ui.When<FrmPriceChecker>(f =>
                    {
                        Ui.When<FrmItemDetail>(d =>
                        {
                            // The server is stopped only after the card has shown, so the scan
                            // itself still works and only the EAN change meets a closed port.
                            srv.Stop();
                            Ui.When<FrmNewEAN>(n => Ui.Enter(n, "tbNewValue", "8590000000099"));
                            // Two dialog handlers are queued, but only one may fire; if a second
                            // error dialog appeared, the spare handler would count and close it
                            // instead of leaving it unanswered until Ui.Run times out.
                            Ui.When<FrmDialog>(e => { errors++; Ui.Click(e, "btnYes"); });
                            Ui.When<FrmDialog>(e => { errors++; Ui.Click(e, "btnYes"); });
                            // Opens FrmNewEAN, whose handler types the barcode and presses Enter;
                            // sending it to the stopped server then fails.
                            Ui.Click(d, "llEAN");
                            Ui.Click(d, "btnStornoInsert");
                        });
                        Ui.Enter(f, "tbCode", "KAB-CYKY3");
                        Ui.Click(f, "btnBack");
                    });
                    Ui.Click(main, "pnlKontrola");
                    // The unused dialog handler is dropped when Ui.Run clears its pending list.
                    Assert.Equal(1, errors);
                });
        }
    }
}
