/*
 * Synchronizes local data with a server in two ways: a full sync that reloads the static database
 * and purges sent documents, and an upload that sends queued documents and barcode changes one
 * request at a time. Both button handlers first check the connection with conf.loadConf and report
 * a failure through FrmDialog. Both share the progress bar and two status labels, which clear()
 * resets afterwards. updateLast reads the last sync time and the queue size and enables the send
 * button from the queue size. When isUpdate is true, the Load handler starts the full sync as soon
 * as the form is painted.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BraraRo
{
    public partial class FrmOffline : Form
    {
        private Configuration conf;
        /// <summary>
        /// Holds both database interfaces (oiStatic, oiDoklady) and the XML request helpers; the
        /// full sync may reconnect or recreate these interfaces.
        /// </summary>
        private phCommSync pc;
        private bool isUpdate;
       

        /// <summary>
        /// Resets the Windows CE idle timer from coredll so the device stays awake during long
        /// operations.
        /// </summary>
        [DllImport("coredll")]
        static extern void SystemIdleTimerReset();

      

        public FrmOffline(Configuration conf, phCommSync pc, bool isUpdate)
        {
            InitializeComponent();
            conf.StopAnimation(this);
            this.pc =pc;
            this.conf = conf;
            this.isUpdate = isUpdate;
            // Runs only after pc is assigned, because updateLast queries both of its connections.
            updateLast();
            conf.resizeFonts(this);
 

        }

        internal void keepAlive()
        {
            // On a desktop NT system coredll is absent, so the idle reset is skipped there.
            if (Environment.OSVersion.ToString().Contains("NT")) 
                return;

            Application.DoEvents();
            SystemIdleTimerReset();
        }

        private void btnCommUpdateAll_Click(object sender, EventArgs e)
        {
            if (!conf.loadConf(pc, false, pbCommOperation, lbCommPosition, lbCommOperation))
            {
                FrmDialog fd = new FrmDialog(conf, "Není připojení k serveru", "Nelze provést synchronizaci, protože není k dispozici připojení k serveru", 2);
                fd.ShowDialog();
                fd.Dispose();
                clear();
                return;
            }
            // Both connections are closed before performFullSync; afterwards the static one is
            // reopened, and any failure to reopen it is swallowed.
            pc.checkDll(pbCommOperation, lbCommPosition, lbCommOperation);
            pc.oiStatic.disconnect();
            pc.oiDoklady.disconnect();


            if (pc.performFullSync(pbCommOperation, lbCommPosition, lbCommOperation))
            {
                lbCommOperation.Text = "Generuji indexy...";
                lbCommOperation.Refresh();
                try
                {
                pc.oiStatic.disconnect();
                pc.oiStatic.connect();
                }
                catch
                { }

                // Sent documents are removed first, so the next statement also deletes the lines
                // of those documents, along with any other lines whose RefAg has no matching
                // document.
                pc.oiDoklady.updSQL("DELETE from D where sent=1");
                pc.oiDoklady.updSQL("DELETE from Dpol where refag not in (select id from d)");

                
                
                
                
                pbCommOperation.Value = 0;
                lbCommPosition.Text = "";

                // Recreates an interface only if it is null: the static file opens with false and
                // the documents file with true.
                if (pc.oiStatic == null)
                    pc.oiStatic = new ODBCinterface(conf.staticFile, false);

                if (pc.oiDoklady == null)
                    pc.oiDoklady = new ODBCinterface(conf.dokladyFile, true);

                updateLast();
                clear();

            }
            else
            {
                FrmDialog fd = new FrmDialog(conf, "Chyba", "Synchronizace se nezdařila, zkontrolujte prosím funkčnost připojení k serveru a jeho správné nastavení.", 2);
                fd.ShowDialog();
                fd.Dispose();
                clear();
            }
        }

        private void clear()
        {
            lbCommOperation.Text = "";
            lbCommOperation.Refresh();
            lbCommPosition.Text = "";
            lbCommPosition.Refresh();
            pbCommOperation.Value = 0;
            
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modally shown form and returns OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void updateLast()
        {
            // Starts as an empty array, so a failed query leaves zero rows and falls through to
            // the fallback text.
            string[,] data = new string[0, 0];
            try
            {
                // SQL Server convert styles 104 and 108 give a date as dd.mm.yyyy and a time as
                // hh:mi:ss, joined by a space.
                data = pc.oiStatic.execSQL("select convert (nvarchar(32),datum,104)+ ' '+convert (nvarchar(32),datum,108) from skonfig");

            }
            catch { }
            if (data.GetLength(0) > 0)
                lbCommLastFull.Text = data[0, 0];
            else
                lbCommLastFull.Text = "nebylo synchronizováno";            

            data = new string[0, 0];
            try
            {
                // Queue size is the document count plus the EAN count; for example, 3 documents
                // and 2 barcodes give "5", and the send button is enabled only when the sum is not
                // "0".
                data = pc.oiDoklady.execSQL("SELECT   D.C+E.C from (select count(id) as C from d) D, (select count(id) as C from ean) e");
            }
            catch { }
            if (data.GetLength(0) > 0)
            {
                lbCommQueue.Text = data[0, 0];
                btnCommSendSlips.Enabled = (data[0, 0] != "0");
            }
            else
            {

                // If the documents file is missing, a bundled doklady.sdf from startPath is copied
                // in, and the count query is retried once.
                if (!System.IO.File.Exists(conf.dokladyFile) && System.IO.File.Exists(conf.startPath + "doklady.sdf"))
                    System.IO.File.Copy(conf.startPath + "doklady.sdf", conf.dokladyFile);


                try
                {
                    data = pc.oiDoklady.execSQL("SELECT   D.C+E.C from (select count(id) as C from d) D, (select count(id) as C from ean) e");
                }
                catch { }


                if (data.GetLength(0) > 0)
                {
                    lbCommQueue.Text = data[0, 0];
                    btnCommSendSlips.Enabled = (data[0, 0] != "0");
                }
                else
                {
                    lbCommQueue.Text = "-";
                    btnCommSendSlips.Enabled = false;
                }
            }
        }


        internal void setPokus(int p)
        {
            // For example, 2 shows "2. pokus"; zero or a negative value clears the label.
            if (p > 0)
            {
                lbPokus.Text = p + ". pokus";

            }
            else
                lbPokus.Text = "";

            // Repaints and pumps messages so the text appears while a blocking loop is running.
            this.Refresh();
            Application.DoEvents();

        }

        /// <summary>
        /// Sends one request made of attribute name and value pairs; true when the server answers
        /// OK.
        /// </summary>
        private bool request(params string[] attrs)
        {
            // Arguments alternate between name and value; an odd count makes attrs[i + 1] throw,
            // and a repeated name makes Add throw.
            Dictionary<string, string> cmd = new Dictionary<string, string>();
            for (int i = 0; i < attrs.Length; i += 2)
                cmd.Add(attrs[i], attrs[i + 1]);
            // Wraps the pairs in a REQUEST element, sends it through processXML, and lets getState
            // judge the answer.
            return pc.getState(pc.processXML(pc.convertToXml("REQUEST", cmd)));
        }

        /// <summary>
        /// The queued document goes to the server as CREATE, one ADDITEM per line and SAVE; it
        /// leaves the queue only when every answer is OK.
        /// </summary>
        private bool sendSlip(string id)
        {
            string[,] head = pc.oiDoklady.execSQL("SELECT TYPDOKLADU, FIRMID, OFFICEID FROM D WHERE ID=@p0", id);
            if (head.GetLength(0) == 0 || !request("TASK", "CREATE", "TYPDOKLADU", head[0, 0], "FIRMID", head[0, 1], "OFFICEID", head[0, 2]))
                return false;

            string[,] lines = pc.oiDoklady.execSQL("SELECT STORECARDID, QUANTITY FROM Dpol WHERE RefAg=@p0", id);
            // The first failed line stops the loop and the method returns false, so the document
            // stays queued.
            for (int i = 0; i < lines.GetLength(0); i++)
            {
                if (!request("TASK", "ADDITEM", "ID", lines[i, 0], "QUANTITY", lines[i, 1]))
                    return false;
            }
            if (!request("TASK", "SAVE"))
                return false;

            // Reached only after SAVE succeeds; the Dpol rows stay in place until the full sync
            // removes orphaned lines.
            pc.oiDoklady.updSQL("DELETE FROM D WHERE id=" + id);
            return true;
        }

        private bool sendEAN(string id)
        {
            string[,] ean = pc.oiDoklady.execSQL("SELECT EAN FROM EAN WHERE ID=@p0", id);
            if (ean.GetLength(0) == 0 || !request("TASK", "CHANGEEAN", "ID", id, "VALUE", ean[0, 0]))
                return false;

            // Single quotes in the id are doubled before it is placed in the literal.
            pc.oiDoklady.updSQL("DELETE FROM EAN WHERE id='" + (id == null ? null : id.Replace("'", "''")) + "'");

            return true;
        }

        private void btnCommSendSlips_Click(object sender, EventArgs e)
        {
            if (!conf.loadConf(pc, false, pbCommOperation, lbCommPosition, lbCommOperation))
            {
                FrmDialog fd = new FrmDialog(conf, "Není připojení k serveru", "Nelze provést synchronizaci, protože není k dispozici připojení k serveru", 2);
                fd.ShowDialog();
                fd.Dispose();
                return;
            }


            lbCommOperation.Text = "Odesílám doklady ...";
            // Only unsent documents are sent, ordered by their number.
            string[,] data = pc.oiDoklady.execSQL("SELECT ID, Cislo FROM D where sent=0 ORDER BY Cislo");

            int max = data.GetLength(0);

            pbCommOperation.Maximum = max;

            int errorCount = 0;

            for (int i = 0; i < max; i++)
            {
                // Progress is set before each send, so three documents show 0/3, 1/3 and 2/3.
                pbCommOperation.Value = i;
                lbCommPosition.Text = i + "/" + max;
                lbCommOperation.Text = "Odesílám doklad, č. " + data[i, 1];

                // A failure is counted and the loop goes on with the remaining documents.
                if (!sendSlip(data[i, 0]))
                    errorCount++;
            }
            if (errorCount == 0)
                lbCommOperation.Text = "Doklady odeslány...";
            else
            {
                FrmDialog fd = new FrmDialog(conf, "Chyba při odesílání", "Některé doklady se nepodařilo odeslat.", 2);
                fd.ShowDialog();
                fd.Dispose();
                // Any failed document skips the barcode phase, and updateLast and clear do not
                // run.
                return;
            }


            lbCommOperation.Text = "Odesílám změny čárových kódů ...";
            // Every queued barcode row is sent, since sendEAN deletes each one only after the
            // server accepts it.
            data = pc.oiDoklady.execSQL("SELECT ID, EAN FROM EAN");

            max = data.GetLength(0);

            pbCommOperation.Maximum = max;

            errorCount =0;

            for (int i = 0; i < max; i++)
            {
                pbCommOperation.Value = i;
                lbCommPosition.Text = i + "/" + max;
                lbCommOperation.Text = "Odesílám čárový kód č. " + i;

                if (!sendEAN(data[i, 0]))
                    errorCount++;

            }

            if (errorCount == 0)
                lbCommOperation.Text = "Čárové kódy odeslány...";
            else
            {
                FrmDialog fd = new FrmDialog(conf, "Chyba při odesílání", "Některé čárové kódy se nepodařilo odeslat.", 2);
                fd.ShowDialog();
                fd.Dispose();
            }

            
            updateLast();
            clear();
        }

        private void FrmOffline_Load(object sender, EventArgs e)
        {
            this.Location = conf.corner;
            this.Visible = true;
            // The form is painted before a full sync can block the UI thread.
            this.Refresh();
            Application.DoEvents();

            if (isUpdate)
            {
                // The handler ignores sender and e, so passing null is harmless.
                btnCommUpdateAll_Click(null, null);
            }
        }
    }
}
