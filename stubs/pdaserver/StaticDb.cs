// Stand-in for the PDA server (the separate program of this system that sits in front of the
// company's ERP database), written for running and testing the BraraRo client here.
// Builds static.sdf, the data of a full sync, from the data as it is at that moment. On this host
// the client's SQL Server Compact stand-in works on SQLite files, so static.sdf is one.

using System;
using System.IO;
using Mono.Data.Sqlite;

namespace PdaServer
{
    internal static class StaticDb
    {
        public static byte[] Build(Data data)
        {
            string path = Path.GetTempFileName();
            try
            {
                using (SqliteConnection con = new SqliteConnection("Data Source=" + path + ";Version=3;Pooling=False"))
                {
                    con.Open();
                    using (SqliteTransaction tx = con.BeginTransaction())
                    {
                        Exec(con, tx, "CREATE TABLE STORECARDS (ID TEXT PRIMARY KEY, CODE TEXT, EAN TEXT, NAME TEXT, MAINUNITCODE TEXT, SPECIFICATION TEXT)");
                        Exec(con, tx, "CREATE TABLE STORES (ID TEXT PRIMARY KEY, CODE TEXT, NAME TEXT, OFFICEID TEXT)");
                        Exec(con, tx, "CREATE TABLE USERS (ID TEXT PRIMARY KEY, NAME TEXT)");
                        Exec(con, tx, "CREATE TABLE skonfig (datum TEXT)");

                        foreach (Record c in data.Cards)
                            Exec(con, tx, "INSERT INTO STORECARDS (ID, CODE, EAN, NAME, MAINUNITCODE, SPECIFICATION) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                                c["ID"], c["CODE"], c["EAN"], c["NAME"], c["MAINUNITCODE"], c["SPECIFICATION"]);
                        foreach (Store s in data.Stores)
                            Exec(con, tx, "INSERT INTO STORES (ID, CODE, NAME, OFFICEID) VALUES (@p0, @p1, @p2, @p3)",
                                s.Id, s.Code, s.Name, s.OfficeId);
                        foreach (User u in data.Users)
                            Exec(con, tx, "INSERT INTO USERS (ID, NAME) VALUES (@p0, @p1)", u.Id, u.Name);
                        // The export time as text that SQLite's date functions read.
                        Exec(con, tx, "INSERT INTO skonfig (datum) VALUES (@p0)", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        tx.Commit();
                    }
                }
                return File.ReadAllBytes(path);
            }
            finally
            {
                File.Delete(path);
            }
        }

        private static void Exec(SqliteConnection con, SqliteTransaction tx, string sql, params string[] values)
        {
            using (SqliteCommand cmd = con.CreateCommand())
            {
                cmd.Transaction = tx;
                cmd.CommandText = sql;
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i] ?? "");
                cmd.ExecuteNonQuery();
            }
        }
    }
}
