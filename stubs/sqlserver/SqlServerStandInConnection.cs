// Stand-in for SQL Server: the ADO.NET connection, command and transaction that Entity Framework
// uses for the SQLite stand-in. Each wraps its System.Data.SQLite counterpart, because the code hands
// System.Data.SqlClient.SqlParameters to SqlQuery/ExecuteSqlCommand/ExecuteStoreQuery and SQLite's own
// parameter collection throws InvalidCastException on them. The wrapper command keeps its parameters
// itself and, when it runs, gives SQLite a SQLiteParameter for each (enum values as their integer,
// null as DBNull); it also runs `dbo.` procedure calls and functions (SqlServerStandInProcedures.cs),
// setting OUTPUT parameters from the procedure's result. On every open the connection registers the
// SQL functions that EF's SQLite provider emits but only its x64 native library defines:
// last_rows_affected(), CHARINDEX and REVERSE.
namespace Dallanix.Data
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.SQLite;
    using System.Linq;

    internal class SqlServerStandInFactory : DbProviderFactory
    {
        public static readonly SqlServerStandInFactory Instance = new SqlServerStandInFactory();

        public override DbConnection CreateConnection()
        {
            return new SqlServerStandInConnection(null);
        }

        public override DbCommand CreateCommand()
        {
            return new SqlServerStandInCommand(new SQLiteCommand());
        }

        public override DbParameter CreateParameter()
        {
            // Gives a SQLiteParameter, where SqlClientFactory.CreateParameter gives a
            // SqlParameter. Likewise, the builder below uses SQLite's connection-string keys, such
            // as Data Source, rather than SQL Server's.
            return new SQLiteParameter();
        }

        public override DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new SQLiteConnectionStringBuilder();
        }
    }

    internal class SqlServerStandInConnection : DbConnection
    {
        public readonly SQLiteConnection Inner;

        public SqlServerStandInConnection(string connectionString)
        {
            Inner = connectionString == null ? new SQLiteConnection() : new SQLiteConnection(connectionString);
            Inner.StateChange += (sender, e) => OnStateChange(e);
        }

        public override string ConnectionString
        {
            get { return Inner.ConnectionString; }
            set { Inner.ConnectionString = value; }
        }

        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }
        public override int ConnectionTimeout { get { return Inner.ConnectionTimeout; } }
        protected override DbProviderFactory DbProviderFactory { get { return SqlServerStandInFactory.Instance; } }

        public override void Open()
        {
            Inner.Open();
            SqlServerStandInFunctions.Bind(Inner);
        }

        public override void Close()
        {
            Inner.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            Inner.ChangeDatabase(databaseName);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new SqlServerStandInTransaction(this, Inner.BeginTransaction(isolationLevel));
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlServerStandInCommand(new SQLiteCommand()) { Connection = this };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    internal class SqlServerStandInTransaction : DbTransaction
    {
        private readonly SqlServerStandInConnection connection;
        public readonly SQLiteTransaction Inner;

        public SqlServerStandInTransaction(SqlServerStandInConnection connection, SQLiteTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        protected override DbConnection DbConnection { get { return connection; } }
        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }

        public override void Commit()
        {
            Inner.Commit();
        }

        public override void Rollback()
        {
            Inner.Rollback();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    internal class SqlServerStandInCommand : DbCommand
    {
        private readonly SQLiteCommand inner;
        private readonly StandInParameterCollection parameters = new StandInParameterCollection();
        private SqlServerStandInConnection connection;
        private SqlServerStandInTransaction transaction;

        public SqlServerStandInCommand(SQLiteCommand inner)
        {
            this.inner = inner;
            CommandText = inner.CommandText;
            // EF's generated commands arrive with their SQL and SQLiteParameters already in place.
            foreach (DbParameter parameter in inner.Parameters)
            {
                parameters.Add(parameter);
            }
            inner.Parameters.Clear();
        }

        public override string CommandText { get; set; }

        public override int CommandTimeout
        {
            get { return inner.CommandTimeout; }
            set { inner.CommandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return inner.CommandType; }
            set { inner.CommandType = value; }
        }

        public override bool DesignTimeVisible
        {
            get { return inner.DesignTimeVisible; }
            set { inner.DesignTimeVisible = value; }
        }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return inner.UpdatedRowSource; }
            set { inner.UpdatedRowSource = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (SqlServerStandInConnection)value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set { transaction = (SqlServerStandInTransaction)value; }
        }

        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        protected override DbParameter CreateDbParameter()
        {
            return new SQLiteParameter();
        }

        public override void Cancel()
        {
            inner.Cancel();
        }

        /// <summary>
        /// Empty, unlike SqlCommand.Prepare, which prepares the statement on the server. Here the
        /// SQL is only built and handed to SQLite when a command runs.
        /// </summary>
        public override void Prepare()
        {
        }

        public override int ExecuteNonQuery()
        {
            var procedure = PrepareInner();
            if (procedure == null || !procedure.HasOutput)
            {
                return inner.ExecuteNonQuery();
            }
            using (var reader = inner.ExecuteReader())
            {
                procedure.SetOutput(reader);
                while (reader.NextResult()) { }
                reader.Close();
                return reader.RecordsAffected;
            }
        }

        public override object ExecuteScalar()
        {
            PrepareInner();
            return inner.ExecuteScalar();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            PrepareInner();
            return inner.ExecuteReader(behavior);
        }

        /// <summary>
        /// Sets up the SQLite command: the SQL as SQLite takes it (a procedure call becomes the
        /// procedure's body), the connection and transaction, and SQLite parameters for ours.
        /// Returns the procedure call, or null when the text calls none.
        /// </summary>
        private SqlServerStandInProcedures.Call PrepareInner()
        {
            var procedure = SqlServerStandInProcedures.ParseCall(CommandText, parameters);
            inner.CommandText = procedure != null ? procedure.Sql : SqlServerStandInProcedures.Rewrite(CommandText);
            inner.Connection = connection == null ? null : connection.Inner;
            inner.Transaction = transaction == null ? null : transaction.Inner;
            inner.Parameters.Clear();
            foreach (DbParameter parameter in parameters)
            {
                inner.Parameters.Add(parameter as SQLiteParameter ?? ToSQLite(parameter));
            }
            return procedure;
        }

        private static SQLiteParameter ToSQLite(DbParameter parameter)
        {
            var value = parameter.Value ?? DBNull.Value;
            if (value is Enum)
            {
                value = Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));
            }
            return new SQLiteParameter(parameter.ParameterName, value);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A parameter collection that takes any DbParameter (SqlParameter included).
    /// </summary>
    internal class StandInParameterCollection : DbParameterCollection
    {
        private readonly List<DbParameter> items = new List<DbParameter>();

        public override int Count { get { return items.Count; } }
        public override object SyncRoot { get { return items; } }

        public override int Add(object value)
        {
            items.Add((DbParameter)value);
            return items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (var value in values)
            {
                Add(value);
            }
        }

        public override void Clear()
        {
            items.Clear();
        }

        public override bool Contains(object value)
        {
            return items.Contains((DbParameter)value);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)items).CopyTo(array, index);
        }

        public override IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        protected override DbParameter GetParameter(int index)
        {
            return items[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            // A missing name makes IndexOf return -1, so the list throws
            // ArgumentOutOfRangeException, whereas SqlParameterCollection throws
            // IndexOutOfRangeException for a name it lacks. RemoveAt(string) and
            // SetParameter(string) below behave the same way.
            return items[IndexOf(parameterName)];
        }

        public override int IndexOf(object value)
        {
            return items.IndexOf((DbParameter)value);
        }

        /// <summary>
        /// Finds a parameter by name, with or without its '@', ignoring case as SQL Server does.
        /// </summary>
        public override int IndexOf(string parameterName)
        {
            return items.FindIndex(p => string.Equals(p.ParameterName.TrimStart('@'), parameterName.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value)
        {
            items.Insert(index, (DbParameter)value);
        }

        public override void Remove(object value)
        {
            items.Remove((DbParameter)value);
        }

        public override void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            items.RemoveAt(IndexOf(parameterName));
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            items[index] = value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            items[IndexOf(parameterName)] = value;
        }
    }

    /// <summary>
    /// The SQL functions that EF's SQLite provider emits: last_rows_affected() (rows changed by the
    /// last statement, for inserts with store-generated keys), CHARINDEX(find, text[, start]) (1-based
    /// position, 0 when absent, for string Contains/IndexOf) and REVERSE(text) (for EndsWith).
    /// </summary>
    internal class SqlServerStandInFunctions : SQLiteFunction
    {
        private readonly Func<object[], object> body;

        private SqlServerStandInFunctions(Func<object[], object> body)
        {
            this.body = body;
        }

        public override object Invoke(object[] args)
        {
            return body(args);
        }

        public static void Bind(SQLiteConnection connection)
        {
            connection.BindFunction(new SQLiteFunctionAttribute("last_rows_affected", 0, FunctionType.Scalar),
                new SqlServerStandInFunctions(args => (long)connection.Changes));
            connection.BindFunction(new SQLiteFunctionAttribute("CHARINDEX", 2, FunctionType.Scalar),
                new SqlServerStandInFunctions(CharIndex));
            connection.BindFunction(new SQLiteFunctionAttribute("CHARINDEX", 3, FunctionType.Scalar),
                new SqlServerStandInFunctions(CharIndex));
            connection.BindFunction(new SQLiteFunctionAttribute("REVERSE", 1, FunctionType.Scalar),
                new SqlServerStandInFunctions(args => args[0] is DBNull ? (object)DBNull.Value : new string(Convert.ToString(args[0]).Reverse().ToArray())));
        }

        private static object CharIndex(object[] args)
        {
            if (args.Any(a => a is DBNull))
            {
                return DBNull.Value;
            }
            var find = Convert.ToString(args[0]);
            var text = Convert.ToString(args[1]);
            var start = args.Length > 2 ? Math.Max(Convert.ToInt32(args[2]), 1) : 1;
            if (start > text.Length + 1)
            {
                return 0L;
            }
            // An empty find string returns start (1 when no start argument is given), because .NET
            // finds an empty string at the search position, whereas SQL Server's CHARINDEX returns
            // 0 for it.
            return (long)(text.IndexOf(find, start - 1, StringComparison.Ordinal) + 1);
        }
    }
}
