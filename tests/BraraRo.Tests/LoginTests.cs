using System.Windows.Forms;
using Xunit;

namespace BraraRo.Tests
{
    public class LoginTests
    {
        [Fact]
        public void LogoutThenLoginByPinAndByNameShowsTheUser()
        {
            using (Server srv = new Server().Start())
                Ui.Run(() =>
                {
                    FrmMain main = Server.SyncedMenu();
                    Ui.When<FrmDialog>(d => Ui.Click(d, "btnYes"));
                    Ui.When<FrmLogin>(l =>
                    {
                        Ui.Get<TextBox>(l, "tbPIN").Text = "5678";
                        Ui.Click(l, "btnLogin");
                    });
                    Ui.Click(main, "llUser");
                    Assert.Equal("Petra Svobodová", Ui.Text(main, "llUser"));
                    Assert.Contains("3I10000101 LOGIN LOGOUT=1 -> OK", srv.Printed());

                    Ui.When<FrmDialog>(d => Ui.Click(d, "btnYes"));
                    Ui.When<FrmLogin>(l =>
                    {
                        Ui.Click(l, "btnChange");
                        Ui.Get<TextBox>(l, "tbUserName").Text = "novak";
                        Ui.Get<TextBox>(l, "tbUserPass").Text = "heslo";
                        Ui.Click(l, "btnLogin");
                    });
                    Ui.Click(main, "llUser");
                    Assert.Equal("Jan Novák", Ui.Text(main, "llUser"));
                });
        }

        [Fact]
        public void WrongPinAndStoppedServerAreReported()
        {
            using (Server srv = new Server().Start())
                Ui.Run(() =>
                {
                    FrmMain main = Server.SyncedMenu();
                    FrmLogin login = new FrmLogin(Ui.Field<Configuration>(main, "conf"), Ui.Field<phCommSync>(main, "pc"));
                    TextBox pin = Ui.Get<TextBox>(login, "tbPIN");
                    pin.Text = "9999";
                    Ui.Click(login, "btnLogin");
                    Assert.Equal("Chybný PIN", Ui.Text(login, "lbProgress"));
                    Assert.Equal("", pin.Text);

                    srv.Stop();
                    pin.Text = "1234";
                    Ui.Click(login, "btnLogin");
                    Assert.Equal("Chyba při ověřování", Ui.Text(login, "lbProgress"));
                    Assert.Equal("1234", pin.Text);
                });
        }
    }
}
