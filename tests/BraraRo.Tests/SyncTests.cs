/*
 * Two xUnit tests drive the main form end to end against a local Server. Each opens FrmMain, sets
 * up handling for FrmOffline, then clicks pnlSync. Values the handler records in locals are
 * asserted only after that click returns. With the server started, a full update enables
 * pnlKontrola and fills the user and warehouse labels; without Start, a dialog caption is captured
 * instead.
 */
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace BraraRo.Tests
{
    public class SyncTests
    {
        [Fact]
        public void FullSyncFillsTheMenuFromTheServer()
        {
            using (Server srv = new Server().Start())
                Ui.Run(() =>
                {
                    FrmMain main = new FrmMain(new string[0]);
                    main.Show();
                    // Before any sync the panel is disabled, so the later check shows that the
                    // update is what enabled it.
                    Assert.False(Ui.Get<Panel>(main, "pnlKontrola").Enabled);

                    string last = null;
                    Ui.When<FrmOffline>(f =>
                    {
                        Assert.Equal("nebylo synchronizováno", Ui.Text(f, "lbCommLastFull"));
                        Ui.Click(f, "btnCommUpdateAll");
                        last = Ui.Text(f, "lbCommLastFull");
                        Ui.Click(f, "btnBack");
                    });
                    Ui.Click(main, "pnlSync");

                    // Two-digit and four-digit groups split by dots, then three colon-separated
                    // two-digit groups, are required after the update.
                    Assert.Matches(new Regex(@"^\d\d\.\d\d\.\d{4} \d\d:\d\d:\d\d$"), last);
                    Assert.True(Ui.Get<Panel>(main, "pnlKontrola").Enabled);
                    Assert.Equal("Jan Novák", Ui.Text(main, "llUser"));
                    Assert.Equal("HL - Hlavní sklad", Ui.Text(main, "llSklad"));
                });
        }

        [Fact]
        public void SyncWithTheServerStoppedSaysThereIsNoConnection()
        {
            // Start is never called here, so the sync has no server to reach.
            using (Server srv = new Server())
                Ui.Run(() =>
                {
                    FrmMain main = new FrmMain(new string[0]);
                    main.Show();
                    string caption = null;
                    Ui.When<FrmOffline>(f =>
                    {
                        // This handler is set up inside the FrmOffline handler and before
                        // btnCommUpdateAll is clicked, so the dialog that click produces is
                        // captured and answered with btnYes.
                        Ui.When<FrmDialog>(d =>
                        {
                            caption = Ui.Text(d, "lbCaption");
                            Ui.Click(d, "btnYes");
                        });
                        Ui.Click(f, "btnCommUpdateAll");
                        Ui.Click(f, "btnBack");
                    });
                    Ui.Click(main, "pnlSync");
                    Assert.Equal("Není připojení k serveru", caption);
                    // A failed sync must leave the panel disabled.
                    Assert.False(Ui.Get<Panel>(main, "pnlKontrola").Enabled);
                });
        }
    }
}
