// Stand-in for the Oracle OLE DB provider, compiled in only off Windows, where Mono has no
// System.Data.OleDb and no Oracle server can be had. Each class keeps the members the program
// calls and hands the query on to PostgreSQL through Npgsql; stubs/oracle-dictionary.sql gives
// that server Oracle's data dictionary views.
using System;
using System.Collections;
using System.Data.Common;
using System.Text;
using Npgsql;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal NpgsqlConnection _connection;

        /// <summary>
        /// Data Source is taken as the host; with no database named, Npgsql opens the one named
        /// like the user.
        /// </summary>
        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder       oracle = new DbConnectionStringBuilder();
            NpgsqlConnectionStringBuilder   postgres = new NpgsqlConnectionStringBuilder();

            oracle.ConnectionString = connectionString;
            postgres.Host = (string) oracle["Data Source"];
            postgres.Username = (string) oracle["User ID"];
            postgres.Password = (string) oracle["Password"];
            _connection = new NpgsqlConnection(postgres.ConnectionString);
        }

        public void Open()
        {
            _connection.Open();
        }

        public void Close()
        {
            _connection.Close();
        }
    }

    public class OleDbParameterCollection
    {
        internal ArrayList _values = new ArrayList();

        /// <summary>
        /// OLE DB parameters are positional: the name is not used.
        /// </summary>
        public void AddWithValue(string name, object value)
        {
            _values.Add(value);
        }
    }

    public class OleDbCommand
    {
        private string                      _commandText;
        private OleDbConnection             _connection;
        private OleDbParameterCollection    _parameters = new OleDbParameterCollection();

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            _commandText = commandText;
            _connection = connection;
        }

        public OleDbParameterCollection Parameters
        {
            get
            {
                return _parameters;
            }
        }

        /// <summary>
        /// Each ? placeholder becomes the named parameter @p0, @p1, ... in its order.
        /// </summary>
        public OleDbDataReader ExecuteReader()
        {
            string[]        parts = _commandText.Split('?');
            StringBuilder   sql = new StringBuilder(parts[0]);
            NpgsqlCommand   cmd = new NpgsqlCommand();

            for (int i = 1; i < parts.Length; i++)
            {
                sql.Append("@p" + (i - 1) + parts[i]);
                cmd.Parameters.Add(new NpgsqlParameter("p" + (i - 1), _parameters._values[i - 1]));
            }

            cmd.CommandText = sql.ToString();
            cmd.Connection = _connection._connection;

            return new OleDbDataReader(cmd.ExecuteReader());
        }
    }

    public class OleDbDataReader
    {
        private NpgsqlDataReader _reader;

        internal OleDbDataReader(NpgsqlDataReader reader)
        {
            _reader = reader;
        }

        public bool Read()
        {
            return _reader.Read();
        }

        public string GetString(int i)
        {
            return _reader.GetString(i);
        }

        public decimal GetDecimal(int i)
        {
            return _reader.GetDecimal(i);
        }

        public bool IsDBNull(int i)
        {
            return _reader.IsDBNull(i);
        }

        public void Close()
        {
            _reader.Close();
        }
    }
}
