using System.IO;
using System.Xml;
using System.Collections.Generic;
using Xunit;

namespace BraraRo.Tests
{
    public class OfflineTests
    {
        static void queue(string firmId)
        {
            ODBCinterface q = new ODBCinterface(Path.Combine(Server.Dir, "doklady.sdf"), true);
            // Document 7 is unsent (sent 0) and belongs to the given partner; the two Dpol rows
            // join it through RefAg 7, one with a whole quantity and one with 2.5.
            q.updSQL("INSERT INTO D (ID, Cislo, TYPDOKLADU, FIRMID, OFFICEID, sent) VALUES (7, 'P7', 1, '" + firmId + "', 'VD10000101', 0)");
            q.updSQL("INSERT INTO Dpol (RefAg, STORECARDID, QUANTITY) VALUES (7, '2100000101', 5)");
            q.updSQL("INSERT INTO Dpol (RefAg, STORECARDID, QUANTITY) VALUES (7, '2300000101', 2.5)");
            // A barcode for card 2400000101, queued on its own.
            q.updSQL("INSERT INTO EAN (ID, EAN) VALUES ('2400000101', '8590000000099')");
            q.Dispose();
        }

        static string send(FrmMain main)
        {
            string left = null;
            Ui.When<FrmOffline>(f =>
            {
                // 2 before sending: the one document and the one barcode row.
                Assert.Equal("2", Ui.Text(f, "lbCommQueue"));
                Ui.Click(f, "btnCommSendSlips");
                // Read before btnBack, so the count left after the send is kept.
                left = Ui.Text(f, "lbCommQueue");
                Ui.Click(f, "btnBack");
            });
            Ui.Click(main, "pnlSync");
            return left;
        }

        [Fact]
        public void OdeslatSendsTheQueuedDocumentAndBarcode()
        {
            using (Server srv = new Server().Start())
                Ui.Run(() =>
                {
                    FrmMain main = Server.SyncedMenu();
                    queue("1000000101");
                    // Nothing left in the queue means both items were accepted.
                    Assert.Equal("0", send(main));
                    Assert.Contains("=== saved PR-0001", srv.Printed());
                    Assert.Contains("SRB-M8       Šroub M8x40 pozinkovaný          5 ks", srv.Printed());
                    Assert.Contains("CEM-25       Cement CEM II 25 kg              2.5 pyt", srv.Printed());

                    // pc is a private field of FrmMain, reached by reflection, and is used here to
                    // ask the server whether the barcode now finds its card.
                    phCommSync pc = Ui.Field<phCommSync>(main, "pc");
                    Dictionary<string, string> ask = new Dictionary<string, string>();
                    ask.Add("TASK", "ASKITEM");
                    ask.Add("LOOKUP", "8590000000099");
                    XmlNodeList items = pc.processXML(pc.convertToXml("REQUEST", ask)).GetElementsByTagName("ITEM");
                    Assert.Equal("2400000101", items[0].Attributes["ID"].Value);
                });
        }

        [Fact]
        public void ARefusedDocumentStaysQueuedAndIsReported()
        {
            using (Server srv = new Server().Start())
                Ui.Run(() =>
                {
                    FrmMain main = Server.SyncedMenu();
                    // An unknown partner ID, so saving the document fails.
                    queue("NOBODY");
                    string caption = null;
                    // Registered before send, since the error dialog opens during the send click
                    // inside the sync screen.
                    Ui.When<FrmDialog>(d =>
                    {
                        caption = Ui.Text(d, "lbCaption");
                        Ui.Click(d, "btnYes");
                    });
                    // Both items stay queued, so the count is still 2.
                    Assert.Equal("2", send(main));
                    Assert.Equal("Chyba při odesílání", caption);
                    Assert.DoesNotContain("=== saved", srv.Printed());
                });
        }
    }
}
