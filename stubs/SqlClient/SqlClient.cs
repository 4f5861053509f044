// Stand-in for SQL Server, which can't be had here: the few System.Data.SqlClient types that
// ZENMETRA.Common calls, running the given SQL on SQLite through Mono.Data.Sqlite. The connection
// string is SQLite's (Data Source=<file>). Values come back with the types SQL Server's client
// gives for the declared column types. The SQL Server forms NVARCHAR(MAX) and INT IDENTITY(1,1)
// are taken too, so the library's schema file runs as it is. As on SQL Server, a parameter whose
// value is null counts as not supplied; DBNull.Value sends NULL.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data
{
    public enum CommandType
    {
        Text = 1
    }
}

namespace System.Data.SqlClient
{
    public sealed class SqlConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;

        public SqlConnection(string connectionString)
        {
            Inner = new SqliteConnection(connectionString);
        }

        public void Open() => Inner.Open();

        public void Dispose() => Inner.Dispose();
    }

    public sealed class SqlParameter
    {
        public string ParameterName { get; set; }
        public object Value { get; set; }

        public SqlParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }
    }

    public sealed class SqlParameterCollection
    {
        internal readonly List<SqlParameter> Items = new List<SqlParameter>();

        public SqlParameter Add(SqlParameter value)
        {
            Items.Add(value);
            return value;
        }

        public SqlParameter AddWithValue(string parameterName, object value) => Add(new SqlParameter(parameterName, value));
    }

    public sealed class SqlCommand : IDisposable
    {
        private SqliteCommand _command;

        public string CommandText { get; set; }
        public SqlConnection Connection { get; set; }
        public CommandType CommandType { get; set; } = CommandType.Text;
        public SqlParameterCollection Parameters { get; } = new SqlParameterCollection();

        public SqlCommand(string commandText) : this(commandText, null) { }

        public SqlCommand(string commandText, SqlConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        private SqliteCommand Prepare()
        {
            _command?.Dispose();
            _command = new SqliteCommand(ToSqlite(CommandText), Connection.Inner);
            foreach (var parameter in Parameters.Items)
                _command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value ?? throw new InvalidOperationException(
                    "The query expects the parameter '" + parameter.ParameterName + "', which was not supplied."));
            return _command;
        }

        /// <summary>
        /// SQLite has no (MAX) length, and numbers an INTEGER PRIMARY KEY itself from 1 upwards.
        /// </summary>
        private static string ToSqlite(string sql)
        {
            sql = Regex.Replace(sql, @"\(\s*MAX\s*\)", string.Empty, RegexOptions.IgnoreCase);
            return Regex.Replace(sql, @"\bINT\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)", "INTEGER", RegexOptions.IgnoreCase);
        }

        public SqlDataReader ExecuteReader() => new SqlDataReader(Prepare().ExecuteReader());

        public int ExecuteNonQuery() => Prepare().ExecuteNonQuery();

        public void Dispose() => _command?.Dispose();
    }

    public sealed class SqlDataReader : IDisposable
    {
        private readonly SqliteDataReader _reader;

        internal SqlDataReader(SqliteDataReader reader)
        {
            _reader = reader;
        }

        public bool Read() => _reader.Read();

        /// <summary>
        /// SQLite gives Int64 for INT and INTEGER columns, where SQL Server's client gives Int32.
        /// </summary>
        public object this[string name]
        {
            get
            {
                var ordinal = _reader.GetOrdinal(name);
                var value = _reader.GetValue(ordinal);
                var declared = _reader.GetDataTypeName(ordinal).ToUpperInvariant();
                return value is long && (declared == "INT" || declared == "INTEGER") ? Convert.ToInt32(value) : value;
            }
        }

        public void Dispose() => _reader.Dispose();
    }
}
