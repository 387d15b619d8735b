// Stand-in for SQL Server Compact's ADO.NET classes, which have no build for this host. The
// databases are SQLite files, opened through Mono.Data.Sqlite; only the members that the program
// calls are here.
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection : DbConnection
    {
        internal SqliteConnection con = new SqliteConnection();
        private string connectionString = "";

        /// <summary>
        /// Takes SQL CE's "Data Source=...;File Mode=...". Backslashes in the path become slashes,
        /// and a file that does not exist is not created: opening it fails, as in SQL CE.
        /// </summary>
        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value;
                DbConnectionStringBuilder sb = new DbConnectionStringBuilder();
                sb.ConnectionString = value;
                object file;
                sb.TryGetValue("Data Source", out file);
                // Only Data Source is passed on; File Mode and any other SQL CE key are dropped
                // here, unlike SQL CE, which applies them.
                con.ConnectionString = "Data Source=" + ("" + file).Replace('\\', '/') + ";FailIfMissing=True";
            }
        }

        public override string Database { get { return con.Database; } }
        public override string DataSource { get { return con.DataSource; } }
        public override string ServerVersion { get { return con.ServerVersion; } }
        public override ConnectionState State { get { return con.State; } }
        public override void ChangeDatabase(string databaseName) { con.ChangeDatabase(databaseName); }
        public override void Open() { con.Open(); }
        public override void Close() { con.Close(); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return con.BeginTransaction(isolationLevel); }
        protected override DbCommand CreateDbCommand() { return con.CreateCommand(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) con.Dispose();
            base.Dispose(disposing);
        }
    }

    public class SqlCeCommand : IDisposable
    {
        private SqliteCommand cmd = new SqliteCommand();
        private SqlCeConnection connection;
        private SqlCeParameterCollection parameters;

        public SqlCeCommand()
        {
            parameters = new SqlCeParameterCollection(cmd);
        }

        public SqlCeConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        public string CommandText { get; set; }
        public int CommandTimeout { get; set; }
        public SqlCeParameterCollection Parameters { get { return parameters; } }

        /// <summary>
        /// SQL CE prepares the command on the database here; this stub does nothing.
        /// </summary>
        public void Prepare() { }

        public int ExecuteNonQuery()
        {
            return bind().ExecuteNonQuery();
        }

        public SqlCeDataReader ExecuteReader()
        {
            return new SqlCeDataReader(bind().ExecuteReader());
        }

        public void Dispose() { cmd.Dispose(); }

        private SqliteCommand bind()
        {
            cmd.Connection = connection.con;
            cmd.CommandText = toSqlite(CommandText);
            return cmd;
        }

        /// <summary>
        /// Rewrites the T-SQL that SQLite lacks: CONVERT(nvarchar(n), x, 104) and 108 (dd.mm.yyyy
        /// and hh:mm:ss) and the + that joins strings.
        /// </summary>
        internal static string toSqlite(string sql)
        {
            // For example, CONVERT(nvarchar(10), d.DATE, 104) + ' ' + CONVERT(nvarchar(8), d.DATE,
            // 108), which SQL CE runs as written, becomes strftime('%d.%m.%Y',d.DATE) || ' ' ||
            // strftime('%H:%M:%S',d.DATE).
            sql = Regex.Replace(sql, @"convert\s*\(\s*nvarchar\s*\(\s*\d+\s*\)\s*,\s*([\w.]+)\s*,\s*104\s*\)", "strftime('%d.%m.%Y',$1)", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"convert\s*\(\s*nvarchar\s*\(\s*\d+\s*\)\s*,\s*([\w.]+)\s*,\s*108\s*\)", "strftime('%H:%M:%S',$1)", RegexOptions.IgnoreCase);
            return Regex.Replace(sql, @"(?<=(\)|'))\s*\+\s*(?=('|strftime))", " || ");
        }
    }

    public class SqlCeParameterCollection
    {
        private SqliteCommand cmd;

        internal SqlCeParameterCollection(SqliteCommand cmd) { this.cmd = cmd; }

        public void AddWithValue(string parameterName, object value)
        {
            cmd.Parameters.AddWithValue(parameterName, value);
        }

        public void Clear() { cmd.Parameters.Clear(); }
    }

    public class SqlCeDataReader : IDisposable
    {
        private SqliteDataReader reader;

        internal SqlCeDataReader(SqliteDataReader reader) { this.reader = reader; }

        public int FieldCount { get { return reader.FieldCount; } }
        public bool Read() { return reader.Read(); }
        public object GetValue(int ordinal) { return reader.GetValue(ordinal); }
        public void Close() { reader.Close(); }
        public void Dispose() { reader.Dispose(); }
    }
}
