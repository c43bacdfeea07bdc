// Stand-in for Microsoft.Practices.EnterpriseLibrary.Data.Database (Enterprise Library is not
// served by NuGet). SQL Server is replaced by MariaDB through MySqlConnector: commands are built as
// System.Data.SqlClient.SqlCommand, as the callers expect, and copied onto a MySqlCommand to run.
// It keeps the SQL Server behaviours that the callers rely on: "@" names, left-out procedure
// parameters sent as NULL, values sent in their parameter's DbType (DataTable values as JSON text),
// output values handed back to the caller's own parameters in their DbType (a decimal rounded to
// the parameter's scale, 0 unless the caller sets one).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using MySqlConnector;
using Newtonsoft.Json;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>
    /// Unlike Enterprise Library, whose Database is abstract and subclassed per provider
    /// (SqlDatabase for SQL Server), this class is concrete and is built straight from a connection
    /// string.
    /// </summary>
    public class Database
    {
        private static readonly ConcurrentDictionary<string, List<KeyValuePair<string, ParameterDirection>>> ProcedureParameters =
            new ConcurrentDictionary<string, List<KeyValuePair<string, ParameterDirection>>>(StringComparer.OrdinalIgnoreCase);

        public Database(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; private set; }

        public DbConnection CreateConnection()
        {
            return new MySqlConnection(ConnectionString);
        }

        public DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            return new SqlCommand(storedProcedureName) { CommandType = CommandType.StoredProcedure };
        }

        public DbCommand GetSqlStringCommand(string query)
        {
            return new SqlCommand(query) { CommandType = CommandType.Text };
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            AddParameter(command, name, dbType, 0, ParameterDirection.Input, value);
        }

        public void AddOutParameter(DbCommand command, string name, DbType dbType, int size)
        {
            AddParameter(command, name, dbType, size, ParameterDirection.Output, DBNull.Value);
        }

        public void AddParameter(DbCommand command, string name, DbType dbType, int size, ParameterDirection direction, bool nullable, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            AddParameter(command, name, dbType, size, direction, value);
            DbParameter parameter = command.Parameters[ParameterName(name)];
            parameter.Precision = precision;
            parameter.Scale = scale;
        }

        public object GetParameterValue(DbCommand command, string name)
        {
            return command.Parameters[ParameterName(name)].Value;
        }

        public DataSet ExecuteDataSet(DbCommand command)
        {
            return Run(command, null, c => Fill(c));
        }

        public DataSet ExecuteDataSet(DbCommand command, DbTransaction transaction)
        {
            return Run(command, transaction, c => Fill(c));
        }

        public int ExecuteNonQuery(DbCommand command)
        {
            return Run(command, null, c => c.ExecuteNonQuery());
        }

        public int ExecuteNonQuery(DbCommand command, DbTransaction transaction)
        {
            return Run(command, transaction, c => c.ExecuteNonQuery());
        }

        public object ExecuteScalar(DbCommand command)
        {
            return Run(command, null, c => c.ExecuteScalar());
        }

        public object ExecuteScalar(DbCommand command, DbTransaction transaction)
        {
            return Run(command, transaction, c => c.ExecuteScalar());
        }

        private static string ParameterName(string name)
        {
            return name.StartsWith("@") ? name : "@" + name;
        }

        private static void AddParameter(DbCommand command, string name, DbType dbType, int size, ParameterDirection direction, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = ParameterName(name);
            parameter.DbType = dbType;
            parameter.Size = size;
            parameter.Direction = direction;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        private static DataSet Fill(MySqlCommand command)
        {
            var dataSet = new DataSet();
            using (var adapter = new MySqlDataAdapter(command))
                adapter.Fill(dataSet);
            return dataSet;
        }

        private T Run<T>(DbCommand command, DbTransaction transaction, Func<MySqlCommand, T> execute)
        {
            MySqlConnection connection = transaction != null ? (MySqlConnection)transaction.Connection : new MySqlConnection(ConnectionString);
            try
            {
                if (connection.State != ConnectionState.Open)
                    connection.Open();
                using (var mySqlCommand = new MySqlCommand { Connection = connection, Transaction = (MySqlTransaction)transaction, CommandType = command.CommandType })
                {
                    var pairs = new List<KeyValuePair<DbParameter, MySqlParameter>>();
                    if (command.CommandType == CommandType.StoredProcedure)
                    {
                        mySqlCommand.CommandText = command.CommandText.Trim().Trim('[', ']');
                        var given = new Dictionary<string, DbParameter>(StringComparer.OrdinalIgnoreCase);
                        foreach (DbParameter parameter in command.Parameters)
                            given[parameter.ParameterName.Trim().TrimStart('@')] = parameter;
                        foreach (var declared in DeclaredParameters(mySqlCommand))
                        {
                            DbParameter parameter;
                            given.TryGetValue(declared.Key, out parameter);
                            given.Remove(declared.Key);
                            var mySqlParameter = new MySqlParameter("@" + declared.Key, parameter == null ? DBNull.Value : MySqlValue(Convert(parameter.Value, parameter.DbType))) { Direction = declared.Value };
                            mySqlCommand.Parameters.Add(mySqlParameter);
                            if (parameter != null)
                                pairs.Add(new KeyValuePair<DbParameter, MySqlParameter>(parameter, mySqlParameter));
                        }
                        // An argument that the procedure does not declare throws ArgumentException
                        // here before anything runs, whereas SQL Server itself would reject such a
                        // call with a SqlException.
                        if (given.Count > 0)
                            throw new ArgumentException(string.Format("Procedure {0} has no parameter named {1}.", mySqlCommand.CommandText, string.Join(", ", given.Keys)));
                    }
                    else
                    {
                        mySqlCommand.CommandText = command.CommandText;
                        foreach (DbParameter parameter in command.Parameters)
                            mySqlCommand.Parameters.Add(new MySqlParameter(parameter.ParameterName.Trim(), MySqlValue(Convert(parameter.Value, parameter.DbType))));
                    }
                    T result = execute(mySqlCommand);
                    foreach (var pair in pairs)
                        if (pair.Key.Direction != ParameterDirection.Input)
                        {
                            pair.Key.Value = Convert(pair.Value.Value, pair.Key.DbType);
                            if (pair.Key.Value is decimal && pair.Key.DbType == DbType.Decimal)
                                pair.Key.Value = Math.Round((decimal)pair.Key.Value, pair.Key.Scale, MidpointRounding.AwayFromZero);
                        }
                    return result;
                }
            }
            finally
            {
                if (transaction == null)
                    connection.Dispose();
            }
        }

        private List<KeyValuePair<string, ParameterDirection>> DeclaredParameters(MySqlCommand command)
        {
            // The procedure's parameters are read from information_schema once per database and
            // procedure name and are then cached for the life of the process, so a procedure
            // altered later keeps its first parameter list here. Enterprise Library sends the
            // command as given and does not look the parameters up.
            string key = command.Connection.Database + "." + command.CommandText;
            List<KeyValuePair<string, ParameterDirection>> declared;
            if (ProcedureParameters.TryGetValue(key, out declared))
                return declared;
            declared = new List<KeyValuePair<string, ParameterDirection>>();
            using (var query = new MySqlCommand(
                "SELECT r.ROUTINE_NAME, p.PARAMETER_NAME, p.PARAMETER_MODE FROM information_schema.ROUTINES r " +
                "LEFT JOIN information_schema.PARAMETERS p ON p.SPECIFIC_SCHEMA = r.ROUTINE_SCHEMA AND p.SPECIFIC_NAME = r.ROUTINE_NAME AND p.ROUTINE_TYPE = 'PROCEDURE' " +
                "WHERE r.ROUTINE_SCHEMA = DATABASE() AND r.ROUTINE_NAME = @name AND r.ROUTINE_TYPE = 'PROCEDURE' ORDER BY p.ORDINAL_POSITION",
                command.Connection, command.Transaction))
            {
                query.Parameters.AddWithValue("@name", command.CommandText);
                bool found = false;
                using (var reader = query.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        found = true;
                        if (reader.IsDBNull(1))
                            continue;
                        string mode = reader.GetString(2);
                        var direction = mode == "OUT" ? ParameterDirection.Output : mode == "INOUT" ? ParameterDirection.InputOutput : ParameterDirection.Input;
                        declared.Add(new KeyValuePair<string, ParameterDirection>(reader.GetString(1), direction));
                    }
                }
                // A missing procedure throws InvalidOperationException here, where SQL Server
                // answers with a SqlException.
                if (!found)
                    throw new InvalidOperationException(string.Format("Could not find stored procedure '{0}'.", command.CommandText));
            }
            ProcedureParameters[key] = declared;
            return declared;
        }

        private static object MySqlValue(object value)
        {
            if (value == null)
                return DBNull.Value;
            if (value is DataTable)
                return JsonConvert.SerializeObject(value);
            // Guids go to MariaDB as text, where SQL Server would take them as uniqueidentifier
            // values.
            if (value is Guid)
                return value.ToString();
            return value;
        }

        private static object Convert(object value, DbType dbType)
        {
            if (value == null || value == DBNull.Value)
                return DBNull.Value;
            switch (dbType)
            {
                case DbType.Int16: return System.Convert.ToInt16(value);
                case DbType.Int32: return System.Convert.ToInt32(value);
                case DbType.Int64: return System.Convert.ToInt64(value);
                case DbType.Boolean: return System.Convert.ToBoolean(value);
                case DbType.Decimal:
                case DbType.Currency: return System.Convert.ToDecimal(value);
                case DbType.Double: return System.Convert.ToDouble(value);
                case DbType.Date:
                case DbType.DateTime:
                case DbType.DateTime2: return System.Convert.ToDateTime(value);
                case DbType.Guid: return value is Guid ? value : value is byte[] ? new Guid((byte[])value) : new Guid(value.ToString());
                case DbType.String:
                case DbType.AnsiString: return System.Convert.ToString(value);
                default: return value;
            }
        }
    }
}
