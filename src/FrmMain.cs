/*
 * Main menu form for the handheld client. The constructor builds the shared Configuration, loading
 * it from a .conf file beside the executable when it can, works out screen scaling, shows the
 * splash form, creates the phCommSync object and checks the decimal separator. FrmMain_Load opens
 * both databases through loadSettings and enables the work panels only if both connections are
 * open. It then runs an update sync when started with "/a", and either asks for login or refreshes
 * the warehouse and user labels. Every click handler opens a modal form with the same conf and pc
 * and disposes it after it closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using System.Drawing;
using BraraRo;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;
using System.Diagnostics;
using Microsoft.WindowsCE.Forms;

namespace BraraRo
{
    public partial class FrmMain : Form
    {       
        #region Properties

        /// <summary>
        /// Starts as a default Configuration and is replaced only if the .conf file deserializes.
        /// It is handed to every child form and to phCommSync, so they all share one instance.
        /// </summary>
        Configuration conf;
        /// <summary>
        /// Its oiStatic and oiDoklady connections are filled in by loadSettings, not by the
        /// constructor.
        /// </summary>
        phCommSync pc;
        /// <summary>
        /// Shown from the constructor and disposed in FrmMain_Load once the settings have loaded.
        /// </summary>
        FrmSplash frs;

        /// <summary>
        /// True only when the first argument is exactly "/a". It is passed to FrmOffline both at
        /// load and on every sync click.
        /// </summary>
        bool isUpdate;

        #endregion Properties

        #region Constructor

        /// <summary>
        /// The order matters: lbVersion must exist before its text is set, and conf must be final
        /// before pc and the splash form receive it.
        /// </summary>
        public FrmMain(string[] args)
        {
            InitializeComponent();

            conf = new Configuration();
            conf.StopAnimation(this);

            lbVersion.Text = conf.version;

            XmlSerializer ser = new XmlSerializer(conf.GetType());

            string path;
            System.IO.FileStream fs;

            try
            {
                path = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase.Replace(".exe", ".conf").Replace(".EXE", ".conf").Replace("file://", "").Replace("/", "\\");

                // A missing file throws into the empty catch, and so does a failed
                // deserialization, so conf keeps its default values either way.
                if (System.IO.File.Exists(path))
                {
                    using (fs = new System.IO.FileStream(path, System.IO.FileMode.Open))
                    {
                        conf = (Configuration)ser.Deserialize(fs);
                    }

                }
                else
                    throw new Exception();
            }
            catch // do not care...
            { }

            // Only "BraraRo.exe" is removed, so the path keeps its trailing backslash;
            // loadSettings appends "doklady.sdf" straight onto it.
            conf.startPath= System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase.Replace("file://", "").Replace("/", "\\").Replace("BraraRo.exe", "");

            // compute ratio and offset
            // handle Tungsten T, PalmOne Zire 72 ... 320x320
            conf.ratio = new SizeF(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width / 240f, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height / 320f);

            // Both axes take the smaller factor, which keeps the 240x320 layout's aspect. A
            // 320x320 screen gives 1.333 and 1.0, so both become 1.0; 480x640 gives 2 on both
            // axes.
            if (conf.ratio.Width > conf.ratio.Height)
                conf.ratio.Width = conf.ratio.Height;

            if (conf.ratio.Height > conf.ratio.Width)
                conf.ratio.Height = conf.ratio.Width;

            // The factor is then capped at maxFactor on both axes.
            if (conf.ratio.Height > conf.maxFactor)
                conf.ratio = new SizeF((float)conf.maxFactor, (float)conf.maxFactor);

            // Centres the scaled 240x320 area on the screen. On 320x320 with ratio 1, the corner
            // is ((320-240)/2, 0) = (40, 0).
            conf.corner = new Point((int)((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - 240f * conf.ratio.Width) / 2), (int)((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - 320f * conf.ratio.Height) / 2));

            // PC run
            conf.runOnPC = System.Environment.OSVersion.ToString().Contains("NT");
            // alterScale applies only off the PC, on screens taller than 640 pixels. runOnPC
            // depends on the OS version string containing "NT".
            conf.alterScale = !conf.runOnPC && System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height > 640;

            // fontRatio follows the screen ratio only on the PC or with alterScale; otherwise it
            // keeps the Configuration's own value.
            if (conf.runOnPC || conf.alterScale )
                conf.fontRatio = conf.ratio.Height;

            // splash form
            frs = new FrmSplash(conf);
            // TopMost keeps the splash above the main form while the constructor and Load run.
            frs.TopMost = true;
            frs.Show();

            pc = new phCommSync(conf);

            // The current culture must use a comma as the decimal separator. If it does not, the
            // dialog is shown and the process ends, as Konec ends it.
            if (double.Parse("1,2") != 1.2){
                FrmDialog frd = new FrmDialog(conf,"Národní prostředí - chyba", "Národní prostředí musí být nastaveno České/Czech nebo Slovenské/Slovak (obvykle System / Settings / Regional settings).", 2);
                frd.ShowDialog();
                frd.Dispose();

                // Killing the process means the constructor never returns, so the main form is
                // never shown.
                Process.GetCurrentProcess().Kill();
            };

            // resize fonts
            conf.resizeFonts(this);

            // update param
            if (args.Length > 0)
                if (args[0] == "/a")
                    isUpdate = true;
                
        }

        #endregion Constructor

        #region Form Events Handling

        /// <summary>
        /// Runs after the constructor; from here the splash stays up until the databases have been
        /// opened.
        /// </summary>
        private void FrmMain_Load(object sender, EventArgs e)
        {
            Location = conf.corner;
            Visible = true;

            // Lets the form paint before loadSettings opens the databases.
            Application.DoEvents();

            bool isSetted = loadSettings();

            // The three work panels need both databases open. Sync stays enabled so that a sync
            // can still run when the databases could not be opened.
            pnlKontrola.Enabled = pnlPrijem.Enabled = pnlVydej.Enabled = isSetted;
            pnlSync.Enabled = true;

            frs.Dispose();            
            

            FrmOffline o = null;
            // The update sync runs before the settings and login checks, so it happens even when
            // the databases failed to open.
            if (isUpdate)
            {
                o = new FrmOffline(conf, pc, isUpdate);
                o.ShowDialog();
                o.Dispose();
            };

            if (!isSetted)
                return;

            // With no selected user, logout skips the server request and goes straight to
            // FrmLogin.
            if (conf.selectedUser == "")
            {
                logout();
                return;
            };

            getSkladByOffice();
            updateSklad();
            updateUser();
        }
        #endregion event handling

        #region Helper methods
        private void getSkladByOffice()
        {
            pc.getSkladByOffice();
        }

        /// <summary>
        /// Fills in empty database paths, preferring "\Storage Card" over the program folder, and
        /// returns true only when both connections report Open.
        /// </summary>
        internal bool loadSettings()
        {
            if (conf.dokladyFile == "")
            {
                if (Directory.Exists("\\Storage Card"))
                    conf.dokladyFile = "\\Storage Card\\doklady.sdf";
                else
                    conf.dokladyFile = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase.Replace("file://", "").Replace("/", "\\").Replace("BraraRo.exe", "doklady.sdf");
            }

            //23.5.2012 - vzhledem k umisteni na ed. nam hlasi Connection failed s MSID 
            if (File.Exists(conf.dokladyFile) && new FileInfo(conf.dokladyFile).Length == 0)
                File.Delete(conf.dokladyFile);
            
            // Same path defaulting as for dokladyFile.
            if (conf.staticFile == "")
            {
                if (Directory.Exists("\\Storage Card"))
                    conf.staticFile = "\\Storage Card\\static.sdf";
                else
                    conf.staticFile = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase.Replace("file://", "").Replace("/", "\\").Replace("BraraRo.exe", "static.sdf");
            }

            // This runs after the zero-length delete above, so an empty doklady file is replaced
            // by the copy from startPath when that copy exists.
            if (!File.Exists(conf.dokladyFile) && File.Exists(conf.startPath + "doklady.sdf"))
                File.Copy(conf.startPath + "doklady.sdf", conf.dokladyFile);

            // Each interface is created only while it is null, so later calls, such as after sync,
            // reuse the existing one.
            if (pc.oiStatic == null)
                pc.oiStatic = new ODBCinterface(conf.staticFile, false);

            if (pc.oiDoklady == null)
                pc.oiDoklady = new ODBCinterface(conf.dokladyFile, true);

            lbVersion.Text = conf.version;

            return (pc.oiDoklady.oleCon.State == System.Data.ConnectionState.Open && pc.oiStatic.oleCon.State == System.Data.ConnectionState.Open);
        }

        private void updateUser()
        {
            llUser.Text = pc.getUser(conf.selectedUser);
        }

        private void updateSklad()
        {
            llSklad.Text = pc.getSklad(conf.selectedSklad);
        }

        #endregion

        #region Buttons Handlers

        private void btnCheck_Click(object sender, EventArgs e)
        {
            FrmPriceChecker frm = new FrmPriceChecker(conf, pc, -1);
            frm.ShowDialog();
            frm.Dispose();
        }

        private void btnDoklad_Click(object sender, EventArgs e)
        {
            FrmSlipHeader frsh = new FrmSlipHeader(conf, pc, 2);
            frsh.ShowDialog();
            frsh.Dispose();
        }

        private void btnHistorie_Click(object sender, EventArgs e)
        {
            //not functional
        }

        /// <summary>
        /// Asks for confirmation and disposes the dialog on both branches. Application.Exit runs
        /// only if Kill throws, and any failure there is ignored.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            FrmDialog frd = new FrmDialog(conf, "Ukončit aplikaci", "Opravdu chcete ukončit aplikaci?", 1);

            if (frd.ShowDialog() == DialogResult.Yes)
            {
                frd.Dispose();
                try
                {
                    Process.GetCurrentProcess().Kill();
                }
                catch // legacy behavior for some older devices
                {
                    try
                    {
                        Application.Exit();
                    }
                    catch { }
                }
            }
            else
                frd.Dispose();
        }

        private void llSklad_Click(object sender, EventArgs e)
        {
            FrmSklad frm = new FrmSklad(conf, pc);

            // The warehouse label is refreshed only when FrmSklad returns OK.
            if (frm.ShowDialog() == DialogResult.OK)
                updateSklad();

            frm.Dispose();
        }

        private void label1_Click(object sender, EventArgs e)
        {
            // Shows the version as the dialog title and the server address as "IP:port".
            FrmDialog frd = new FrmDialog(conf, conf.version, conf.pdaServerIP + ":" + conf.pdaServerPort);
            frd.ShowDialog();
            frd.Dispose();
        }

        private void btnSync_Click(object sender, EventArgs e)
        {
            FrmOffline fo = new FrmOffline(conf, pc, false);
            fo.ShowDialog();
            fo.Dispose();
        }

        /// <summary>
        /// Does nothing when no user is logged in.
        /// </summary>
        private void llUser_Click(object sender, EventArgs e)
        {
            if (conf.selectedUser != "")
            { 
                FrmDialog frd = new FrmDialog(conf, "Odhlášení uživatele", "Opravdu se chcete odhlásit?", 1);

                if (frd.ShowDialog() == DialogResult.Yes)
                {
                    frd.Dispose();
                    logout();
                }
                else
                    frd.Dispose();
            }
        }

        /// <summary>
        /// When a user is selected, sends a LOGIN request with LOGOUT set to 1. A null reply stops
        /// here without showing the login form.
        /// </summary>
        internal void logout()
        {
            if (conf.selectedUser != "")
            {
                Dictionary<string, string> cmd = new Dictionary<string, string>();

                cmd.Add("TASK", "LOGIN");
                cmd.Add("LOGOUT", "1");

                XmlDocument xdg = pc.processXML(pc.convertToXml("REQUEST", cmd));

                if (xdg == null)
                    return;
            }
            
            FrmLogin frl = new FrmLogin(conf, pc);

            // The user label is refreshed only on a successful login.
            if (frl.ShowDialog() == DialogResult.OK)
                updateUser();

            frl.Dispose();
        }
        #endregion buttons handler


        #region Panels Click Handlers

        private void btnSettings_Click(object sender, EventArgs e)
        {
            FrmSettings frm = new FrmSettings(conf, pc);
            frm.ShowDialog();
            frm.Dispose();
        }

        #endregion events

        private void pbKontrola_Click(object sender, EventArgs e)
        {
            FrmPriceChecker frm = new FrmPriceChecker(conf, pc, -1);
            frm.ShowDialog();
            frm.Dispose();
        }

        /// <summary>
        /// When an office is selected, a document is first created on the server, and the price
        /// checker opens only if pc.getState accepts the reply. Otherwise the slip header form is
        /// shown.
        /// </summary>
        private void pbVydej_Click(object sender, EventArgs e)
        {
            // in the case of selected sklad, application use skladovy rezim mode
            if (conf.selectedOffice != "")
            {
                Dictionary<string, string> cmd = new Dictionary<string,string>();

                cmd.Add("TASK", "CREATE");

                cmd.Add("TYPDOKLADU", "2");
                cmd.Add("FIRMID", "");
                cmd.Add("OFFICEID", conf.selectedOffice);

                XmlDocument xdg = pc.processXML(pc.convertToXml("REQUEST", cmd));
                if (pc.getState(xdg))
                {
                    FrmPriceChecker frm = new FrmPriceChecker(conf, pc, 2);
                    frm.ShowDialog();
                    frm.Dispose();
                }
            }
            else // user si musi sam zvolit sklad
            {
                FrmSlipHeader frsh = new FrmSlipHeader(conf, pc, 2);
                frsh.ShowDialog();
                frsh.Dispose();
            }
        }

        private void pbSync_Click(object sender, EventArgs e)
        {
            
            // After sync the databases may have changed, so settings are reloaded and the panels,
            // user and warehouse are refreshed as in FrmMain_Load.
            FrmOffline fo = new FrmOffline(conf, pc, isUpdate);
            fo.ShowDialog();
            fo.Dispose();

            // Settings are reloaded here because the sync may have changed the databases.
            bool isSetted = loadSettings();
            
            pnlKontrola.Enabled = pnlPrijem.Enabled = pnlVydej.Enabled = isSetted;

            if (!isSetted)
                return;

            if (conf.selectedUser == "")
            {
                logout();
                return;
            };
            
            getSkladByOffice();
            updateSklad();
            updateUser();
        }

        /// <summary>
        /// Unlike pbVydej_Click, there is no office shortcut: the slip header form always opens.
        /// </summary>
        private void pbPrijem_Click(object sender, EventArgs e)
        {
            FrmSlipHeader frsh = new FrmSlipHeader(conf, pc, 1);
            frsh.ShowDialog();
            frsh.Dispose();
        }
    }
}
