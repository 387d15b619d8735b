using System.Windows.Forms;
using Xunit;

namespace BraraRo.Tests
{
    public class MenuTests
    {
        [Fact]
        public void KonecAsksAndNeKeepsTheProgramAndTheVersionBoxNamesTheServer()
        {
            // Not started: only its configuration and its Port are used, for the version box.
            using (Server srv = new Server())
                Ui.Run(() =>
                {
                    FrmMain main = new FrmMain(new string[0]);
                    main.Show();
                    string question = null, version = null, server = null;
                    // Answers the exit question with No, after which the menu must still be
                    // visible.
                    Ui.When<FrmDialog>(d =>
                    {
                        question = Ui.Text(d, "lbText");
                        Assert.Equal("Ano", Ui.Text(d, "btnYes"));
                        Ui.Click(d, "btnNo");
                    });
                    Ui.Click(main, "btnClose");
                    Assert.Equal("Opravdu chcete ukončit aplikaci?", question);
                    Assert.True(main.Visible);

                    Ui.When<FrmDialog>(d =>
                    {
                        version = Ui.Text(d, "lbCaption");
                        server = Ui.Text(d, "lbText");
                        // The version box is a one-button dialog: btnNo is hidden and Yes closes
                        // it.
                        Assert.False(Ui.Get<Button>(d, "btnNo").Visible);
                        Ui.Click(d, "btnYes");
                    });
                    // label1 opens the box whose caption is the version and whose text is the
                    // configured server address and port.
                    Ui.Click(main, "label1");
                    Assert.Equal("1.0.0", version);
                    Assert.Equal("127.0.0.1:" + srv.Port, server);
                });
        }

        [Fact]
        public void SettingsRefuseAPortThatIsNotANumberAndKeepTheServerForTheNextStart()
        {
            using (Server srv = new Server().Start())
                Ui.Run(() =>
                {
                    // Overwrites the configuration that Server wrote with port 1, so the settings
                    // screen starts from a value the test then replaces.
                    Configuration other = new Configuration();
                    other.pdaServerIP = "127.0.0.1";
                    other.pdaServerPort = 1;
                    other.saveConf();
                    FrmMain main = new FrmMain(new string[0]);
                    main.Show();
                    Ui.When<FrmSettings>(s =>
                    {
                        Assert.Equal("1", Ui.Text(s, "tbPort"));
                        Ui.Get<TextBox>(s, "tbPort").Text = "abc";
                        // Saving a port that is not a number marks the box light coral and leaves
                        // the settings open.
                        Ui.Click(s, "btnSave");
                        Assert.Equal(System.Drawing.Color.LightCoral, Ui.Get<TextBox>(s, "tbPort").BackColor);
                        Assert.True(s.Visible);
                        Ui.Get<TextBox>(s, "tbPort").Text = srv.Port.ToString();
                        Ui.Click(s, "btnSave");
                    });
                    Ui.Click(main, "btnSettings");
                    main.Dispose();

                    FrmMain restarted = Server.SyncedMenu();
                    // The test reads an enabled pnlKontrola as proof that the restarted menu
                    // synced.
                    Assert.True(Ui.Get<Panel>(restarted, "pnlKontrola").Enabled);
                });
        }
    }
}
