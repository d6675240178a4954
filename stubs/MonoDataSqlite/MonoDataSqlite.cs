// Stand-in for Mono.Data.Sqlite, which no registry serves: a thin adapter over Microsoft.Data.Sqlite; SQLite does the real work.
using System;
using System.Data.Common;

namespace Mono.Data.Sqlite
{
    public sealed class SqliteConnection : IDisposable
    {
        internal readonly Microsoft.Data.Sqlite.SqliteConnection inner;
        /// <summary>Takes Mono's "URI=file:PATH" (or "Data Source=PATH") and opens the file PATH.</summary>
        public SqliteConnection(string connectionString)
        {
            string path = connectionString;
            // Only the file path is kept from the string, so other options in it have no effect
            // here.
            foreach (string part in connectionString.Split(';'))
            {
                string p = part.Trim();
                if (p.StartsWith("URI=file:", StringComparison.OrdinalIgnoreCase)) path = p.Substring("URI=file:".Length);
                else if (p.StartsWith("Data Source=", StringComparison.OrdinalIgnoreCase)) path = p.Substring("Data Source=".Length);
            }
            inner = new Microsoft.Data.Sqlite.SqliteConnection(new Microsoft.Data.Sqlite.SqliteConnectionStringBuilder { DataSource = path }.ToString());
        }
        public void Open() { inner.Open(); }
        public void Close() { inner.Close(); }
        public void Dispose() { inner.Dispose(); }
        public SqliteCommand CreateCommand() { return new SqliteCommand(null, this); }
    }

    public sealed class SqliteParameter
    {
        internal readonly Microsoft.Data.Sqlite.SqliteParameter inner;
        public SqliteParameter(string name, object value) { inner = new Microsoft.Data.Sqlite.SqliteParameter(name, value ?? DBNull.Value); }
    }

    public sealed class SqliteParameterCollection
    {
        private readonly Microsoft.Data.Sqlite.SqliteCommand command;
        internal SqliteParameterCollection(Microsoft.Data.Sqlite.SqliteCommand command) { this.command = command; }
        public void Add(SqliteParameter p) { command.Parameters.Add(p.inner); }
        public void AddWithValue(string name, object value) { command.Parameters.AddWithValue(name, value ?? DBNull.Value); }
    }

    public sealed class SqliteCommand : IDisposable
    {
        private readonly Microsoft.Data.Sqlite.SqliteCommand inner;
        public SqliteCommand(string sql, SqliteConnection connection)
        {
            inner = connection.inner.CreateCommand();
            inner.CommandText = sql;
            Parameters = new SqliteParameterCollection(inner);
        }
        public string CommandText { get { return inner.CommandText; } set { inner.CommandText = value; } }
        public SqliteParameterCollection Parameters { get; private set; }
        public int ExecuteNonQuery() { return inner.ExecuteNonQuery(); }
        /// <summary>
        /// This returns the raw value, so an INT column comes back as Int64. Mono's provider reads
        /// through GetValue and gives Int32.
        /// </summary>
        public object ExecuteScalar() { return inner.ExecuteScalar(); }
        public SqliteDataReader ExecuteReader() { return new SqliteDataReader(inner.ExecuteReader()); }
        public void Dispose() { inner.Dispose(); }
    }

    public sealed class SqliteDataReader : IDisposable
    {
        private readonly DbDataReader inner;
        internal SqliteDataReader(DbDataReader inner) { this.inner = inner; }
        public bool Read() { return inner.Read(); }
        public int FieldCount { get { return inner.FieldCount; } }
        public string GetName(int i) { return inner.GetName(i); }
        /// <summary>As Mono's provider maps types: a column declared INT reads as Int32, INTEGER as Int64.</summary>
        public object GetValue(int i)
        {
            object value = inner.GetValue(i);
            return value is long && string.Equals(inner.GetDataTypeName(i), "INT", StringComparison.OrdinalIgnoreCase) ? (object)(int)(long)value : value;
        }
        /// <summary>
        /// Both indexers skip the INT-to-Int32 mapping that GetValue does. In Mono's provider they
        /// return what GetValue returns.
        /// </summary>
        public object this[string name] { get { return inner[name]; } }
        public object this[int i] { get { return inner[i]; } }
        public void Close() { inner.Close(); }
        public void Dispose() { inner.Dispose(); }
    }
}
