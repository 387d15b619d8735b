/*
 * Wraps a SQL Server Compact database file, opened in shared-read mode, together with one reusable
 * command. Helpers return query rows as string grids and non-query results as affected-row counts.
 * If opening throws with a message that mentions PInvoke or versions, the constructor unpacks and
 * installs a cab shipped beside the executable, then retries once. When doklady is set, checkDB
 * compares the version stored in skonfig with dokladyVerze and upgradeDB writes the new number.
 * Every helper overwrites oleComm's CommandText, so calls must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Windows.Forms;
namespace BraraRo
{
    public class ODBCinterface
    {
        internal SqlCeConnection oleCon;
        internal SqlCeCommand oleComm;
        private SqlCeDataReader oleDR;
        /// <summary>
        /// Target schema version that checkDB compares with the verze value read from skonfig.
        /// </summary>
        internal int dokladyVerze = 101; 
        public ODBCinterface (string file, bool doklady)
        {
            try
            {
                oleCon = new SqlCeConnection();
                oleCon.ConnectionString = "Data Source=" + file + ";File Mode=shared read;Persist Security Info=False;";
                oleComm = new SqlCeCommand();
                oleComm.Connection = oleCon;
                oleComm.CommandTimeout = 0;
                oleCon.Open();
            }
            catch (Exception ex)
            {
                // Only failures whose message contains these words start the install. Any other
                // exception is swallowed and leaves oleCon unopened, and execSQL tries to open it
                // again later.
                if (ex.Message.Contains("PInvoke") || ex.Message.Contains("versions"))
                {
                    Application.DoEvents();
                    string cab = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase.Replace("file://", "").Replace("/", "\\")
                        .Replace("BraraRo.exe", "sqlce.wce5.armv4i.zip");
                    string path = cab.Replace("sqlce.wce5.armv4i.zip","");
                    unzip(cab, path);
                    // The zip is expected to contain a cab with the same base name, which is
                    // written into the same folder.
                    cab = cab.Replace("sqlce.wce5.armv4i.zip", "sqlce.wce5.armv4i.cab");
                    System.Diagnostics.Process proc = new System.Diagnostics.Process();
                    Application.DoEvents();
                    // wceload with /silent installs the cab without prompts; otherwise the cab
                    // file itself is started. WaitForExit makes the retry wait until installation
                    // ends.
                    if (System.IO.File.Exists("\\Windows\\wceload.exe"))
                    {
                        proc.StartInfo = new System.Diagnostics.ProcessStartInfo("\\Windows\\wceload.exe", "/silent \"" + cab + "\"");
                        proc.Start();
                        proc.WaitForExit();
                    }
                    else
                    {
                        proc.StartInfo = new System.Diagnostics.ProcessStartInfo(cab, "");
                        proc.Start();
                        proc.WaitForExit();
                    }
                    try
                    {
                        // A single retry with new objects; a second failure is swallowed, so the
                        // constructor can return with a closed connection.
                        oleCon = new SqlCeConnection();
                        oleCon.ConnectionString = "Data Source=" + file + ";File Mode=shared read;Persist Security Info=False;";
                        oleComm = new SqlCeCommand();
                        oleComm.Connection = oleCon;
                        oleComm.CommandTimeout = 0;
                        oleCon.Open();
                    }
                    catch (Exception) { }
                    
                }
            }
            // checkDB also runs after a failed open: execSQL then returns an empty grid and no
            // upgrade happens.
            if (doklady)
            {
                checkDB();
            }
        }
        internal void checkDB ()
        {
            // execSQL gives a 0×0 grid on any error and a zero-row grid when skonfig is empty, so
            // the Length test covers both cases.
            string[,] ver = execSQL("SELECT verze from skonfig");
            if (ver.Length>0)
            {
                int verze = int.Parse(ver[0,0]);
                // Only an older stored version is raised to the target; a newer one is kept.
                if (verze < dokladyVerze) upgradeDB(verze, dokladyVerze);
            }
        }
        /// <summary>
        /// Writes only the target number. A failure is shown to the user as a message box and is
        /// not passed to the caller.
        /// </summary>
        private void upgradeDB (int ver, int now)
        {
            try
            {
                // updSQL returns 0 on failure instead of throwing; the one skonfig row must change.
                if (updSQL("update skonfig set verze="+now) == 0) throw new Exception();
            }
            catch (Exception) 
            {
                MessageBox.Show("Aktualizace databáze se nezdařila, příčinou může být např. vícekrát spuštěná aplikace.");
            }
        }
        /// <summary>
        /// Makes the column match the requested type by checking INFORMATION_SCHEMA. It adds a
        /// missing column, drops and re-adds one whose type differs, or widens or narrows an
        /// nvarchar whose length differs. It returns true when the column already matches.
        /// </summary>
        internal bool addOrChangeColumn (string table, string name, string datatype, int length, bool canNull)
        {
            // A length of 0 leaves out the size, so ("int", 0, false) gives "int not null" and
            // ("nvarchar", 50, true) gives "nvarchar(50) null".
            string len = "(" + length + ")";
            if (len == "(0)") len = "";
            string[,] meta  = execSQL("SELECT DATA_TYPE, CHARACTER_MAXIMUM_LENGTH FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME='" + table + "' AND COLUMN_NAME='" + name + "'");
            // A type change drops the column and adds it again, so the values stored in it are
            // lost. The method reports success only if the summed counts equal 2.
            if (meta.GetLength(0) == 1 && meta[0, 0].ToLower() != datatype.ToLower())
            {
                int n = 0;
                n += updSQLtry("ALTER TABLE " + table + " DROP COLUMN " + name);
                n += updSQLtry("ALTER TABLE " + table + " ADD " + name + " " + datatype + len + (canNull ? " null" : " not null"));
                return n == 2;
            }
            else if (meta.GetLength(0) == 0)
            {
                int n = 0;
                n += updSQLtry("ALTER TABLE " + table + " ADD " + name + " " + datatype + len + (canNull ? " null" : " not null"));
                return n == 1;
            }
            else if (datatype == "nvarchar" && length != int.Parse(meta[0, 1]))
            {
                int n = 0;
                n += updSQLtry("ALTER TABLE " + table + " ALTER COLUMN " + name + " " + datatype + len + (canNull ? " null" : " not null"));
                return n == 1;
            }
            return true;
        }
		/// <summary>
		/// Writes each zip entry to path plus the entry name, replacing any existing file. Data is
		/// copied in 2048-byte chunks until Read returns 0.
		/// </summary>
		internal void unzip(string filename, string path)
        {

			using(ICSharpCode.SharpZipLib.Zip.ZipInputStream zin = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(System.IO.File.OpenRead(filename)))
            {
				ICSharpCode.SharpZipLib.Zip.ZipEntry ze;
				while((ze = zin.GetNextEntry()) != null)
				{
					using(System.IO.FileStream streamWriter = System.IO.File.Create(path + ze.Name))
					{
						int size = 2048;
						byte[] data = new byte[2048];
						while(true)
						{
							size = zin.Read(data, 0, data.Length);
							if (size > 0)
								streamWriter.Write(data, 0, size);
							else
								break;
						}
					}
				}
			}
        }
        /// <summary>
        /// Disposes the command before its connection and ignores any exception.
        /// </summary>
        public void Dispose()
        {
            try
            {
                oleComm.Dispose();
                oleCon.Dispose();
            }
            catch { }
        }
        public string[,] execSQL (string command, params object[] values)
        {
            if (oleCon.State != System.Data.ConnectionState.Open)
            {
                try
                {
                    oleCon.Open();
                }
                catch
                {
                }
            }

            oleComm.CommandText = command;
            oleComm.Parameters.Clear();
            for (int i = 0; i < values.Length; i++)
                oleComm.Parameters.AddWithValue("@p" + i, values[i]);
            // Waits at most 20 × 10 ms = 200 ms for the connection to report Open.
            for (int i = 0; oleCon.State != System.Data.ConnectionState.Open && i < 20; i++)
            {
                System.Threading.Thread.Sleep(10);
            }

            try
            {
                oleDR = oleComm.ExecuteReader();
                List<string[]> list = new List<string[]>();
                int cols = oleDR.FieldCount;
                object o = "";
                while (oleDR.Read())
                {
                    string[] temp = new string[cols];
                    for (int i = 0; i < cols; i++)
                    {
                        o = oleDR.GetValue(i);
                        if (o != DBNull.Value)
                        {
                            temp[i] = o.ToString();
                        }
                        else
                        {
                            temp[i] = "";
                        }
                    }
                    list.Add(temp);
                }
                oleDR.Close();
                // Rows are collected into the list first because the row count is only known once
                // the reader is finished.
                string[,] result = new System.String[list.Count, cols];
                for (int i = 0; i < list.Count; i++)
                {
                    for (int j = 0; j < cols; j++)
                    {
                        result[i, j] = list[i][j];
                    }
                }
                return result;
            }
            catch (Exception)
            {
                return new string[0, 0];
            }
        }
        /// <summary>
        /// Rewrites empty slots as SQL NULL before running the statement: "(1,,2)" becomes
        /// "(1,NULL,2)", "'NULL'" becomes NULL and "a=,b" becomes "a=NULL,b". These replacements
        /// apply to the whole text, including quoted values. Any error returns 0.
        /// </summary>
        public int updSQL(string command)
        {
            try
            {
                command = command.Replace(",,", ",NULL,");
                command = command.Replace("'NULL'", "NULL");
                command = command.Replace("=,", "=NULL,");
                oleComm.CommandText = command;
                oleComm.Prepare();
                int count = oleComm.ExecuteNonQuery();
                return count;
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Works the same way as updSQL; addOrChangeColumn sums its counts to decide whether it
        /// succeeded.
        /// </summary>
        public int updSQLtry(string command)
        {
            try
            {
                command = command.Replace(",,", ",NULL,");
                command = command.Replace("'NULL'", "NULL");
                command = command.Replace("=,", "=NULL,");
                oleComm.CommandText = command;
                oleComm.Prepare();
                int count = oleComm.ExecuteNonQuery();
                return count;
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Close errors are ignored. execSQL reopens on its next call, and connect reopens but lets
        /// a failure throw.
        /// </summary>
        public void disconnect()
        {
            try
            {
                oleCon.Close();
            }
            catch { }
        }
        public void connect()
        {
            oleCon.Open();
        }
        /// <summary>
        /// With deleteFirst, the table is emptied even when data is null. Every cell is quoted and
        /// its single quotes are doubled, so "it's" becomes 'it''s' and a null cell becomes ''.
        /// Because updSQL turns 'NULL' into NULL, a cell holding "NULL" is stored as NULL. The
        /// result is the total number of inserted rows, and a failed row adds 0.
        /// </summary>
        internal int rawInsert(string tableName, string[,] data, bool deleteFirst)
        {
            if (deleteFirst)
            {
                updSQL("DELETE FROM " + tableName);
            }
            if (data == null) return 0;
            int ret = 0;
            for (int i = 0; i < data.GetLength(0); i++)
            {
                string values = "";
                for (int j = 0; j < data.GetLength(1); j++)
                {
                    values += "'" + ("" + data[i, j]).Replace("'", "''") + "',";
                }
                values = values.TrimEnd(',');
                ret += updSQL("INSERT INTO " + tableName + " VALUES (" + values + ")");
            }
            return ret;
        }
        /// <summary>
        /// Runs the text exactly as given, with no NULL rewriting or Prepare. It writes the error
        /// message to the console and returns 0.
        /// </summary>
        public int tryUpdSQL(string command)
        {
            oleComm.CommandText = command;
            try
            {
                int count = oleComm.ExecuteNonQuery();
                return count;
            }
            catch (Exception err)
            {
                Console.WriteLine(err.Message);
                return 0;
            }
        }
    }
}
