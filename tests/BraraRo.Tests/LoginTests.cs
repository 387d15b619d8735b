using System.Windows.Forms;
using Xunit;

namespace BraraRo.Tests
{
    public class LoginTests
    {
        static void logout(FrmMain main)
        {
            Ui.When<FrmDialog>(d => Ui.Click(d, "btnYes"));
            Ui.Click(main, "llUser");
        }

        [Fact]
        public void LogoutThenLoginByPinAndByNameShowsTheUser()
        {
            using (Server srv = new Server().Start())
                Ui.Run(() =>
                {
                    FrmMain main = Server.SyncedMenu();
                    Ui.When<FrmLogin>(l =>
                    {
                        // The PIN alone selects the user, here the one shown as Petra Svobodová.
                        Ui.Get<TextBox>(l, "tbPIN").Text = "5678";
                        Ui.Click(l, "btnLogin");
                    });
                    logout(main);
                    Assert.Equal("Petra Svobodová", Ui.Text(main, "llUser"));
                    // The logout reaches the server as a LOGIN request with LOGOUT=1, and
                    // Program.Describe logs it as user ID, task, the remaining attributes and the
                    // answer state.
                    Assert.Contains("3I10000101 LOGIN LOGOUT=1 -> OK", srv.Printed());

                    Ui.When<FrmLogin>(l =>
                    {
                        // btnChange switches to name and password entry without closing the form,
                        // as the unchanged DialogResult shows.
                        Ui.Click(l, "btnChange");
                        Assert.Equal(DialogResult.None, l.DialogResult);
                        Ui.Get<TextBox>(l, "tbUserName").Text = "novak";
                        Ui.Get<TextBox>(l, "tbUserPass").Text = "heslo";
                        Ui.Click(l, "btnLogin");
                    });
                    logout(main);
                    Assert.Equal("Jan Novák", Ui.Text(main, "llUser"));
                });
        }

        [Fact]
        public void WrongPinAndStoppedServerAreReportedAndTheLoginStays()
        {
            using (Server srv = new Server().Start())
                Ui.Run(() =>
                {
                    FrmMain main = Server.SyncedMenu();
                    Ui.When<FrmLogin>(l =>
                    {
                        TextBox pin = Ui.Get<TextBox>(l, "tbPIN");
                        pin.Text = "9999";
                        Ui.Click(l, "btnLogin");
                        // A rejected PIN is reported in lbProgress, the box is cleared for a new
                        // try and the form stays open.
                        Assert.Equal("Chybný PIN", Ui.Text(l, "lbProgress"));
                        Assert.Equal("", pin.Text);
                        Assert.Equal(DialogResult.None, l.DialogResult);

                        // With the server stopped the same click fails in another way: the message
                        // differs and the typed PIN is kept.
                        srv.Stop();
                        pin.Text = "1234";
                        Ui.Click(l, "btnLogin");
                        Assert.Equal("Chyba při ověřování", Ui.Text(l, "lbProgress"));
                        Assert.Equal("1234", pin.Text);
                        Assert.Equal(DialogResult.None, l.DialogResult);
                        // Setting DialogResult closes the modal login as cancelled.
                        l.DialogResult = DialogResult.Cancel;
                    });
                    logout(main);
                    // The cancelled login leaves llUser on Jan Novák, the user that the
                    // name-and-password login gives in the other test.
                    Assert.Equal("Jan Novák", Ui.Text(main, "llUser"));
                });
        }
    }
}
