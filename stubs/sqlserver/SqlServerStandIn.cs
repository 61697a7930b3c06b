// Stand-in for SQL Server: the library's contexts (InvoicingEntities, AuditLogContext) run on SQLite
// under Entity Framework 6 instead (System.Data.SQLite.EF6 1.0.115.5 over System.Data.SQLite 2.0.4 and
// SQLitePCLRaw.lib.e_sqlite3 2.1.11). This file registers the stand-in with EF (a DbConfiguration that EF
// finds in the contexts' assembly) and offers SqlServerStandIn.CreateDatabase, which applies the schema
// to a new database file. The other files of stubs/sqlserver/ hold the provider services
// (SqlServerStandInProviderServices.cs), the connection/command wrapper that takes the code's
// SqlParameters (SqlServerStandInConnection.cs) and the dbo procedures and functions
// (SqlServerStandInProcedures.cs).
//
// Conventions
// - The connection string (the "DBConnection" setting, or AuditLogContext's argument) is a
//   System.Data.SQLite one, e.g. "Data Source=/tmp/invoicing.db". "Foreign Keys=True" makes SQLite
//   check the schema's foreign keys as SQL Server does.
// - The schema ships with the library in src/Schema/, embedded in the assembly
//   (<EmbeddedResource Include="Schema/*.sql" />):
//     Schema.sql           tables and views as SQLite SQL, run once on a new database by CreateDatabase.
//                          Tables of the "gl" schema are written without it (CREATE TABLE ChartOfAccount):
//                          EF's SQLite provider names every table without its schema.
//     dbo.<Name>.sql       one file per procedure, first line
//                            -- PARAMETERS: @companyId, @documentType, ..., @nextRunningNumber OUTPUT
//                          (the declared names in order; OUTPUT/OUT marks an output parameter), then the
//                          body: SQLite statements that use those names. See SqlServerStandInProcedures.cs.
//     dbo.<Name>.sql       one file per SQL function, first line
//                            -- FUNCTION: @decimalValue, @bitIsVatInclusive, @intVatRate
//                          then one SELECT: a scalar function selects one value, a table-valued one its rows.
// - Tests and the example create a database with SqlServerStandIn.CreateDatabase(connectionString) and
//   then point the settings at the same connection string.
// - How values are stored (for the schema's SQL): DateTime as text 'yyyy-MM-dd HH:mm:ss.FFFFFFF', bool
//   as 0/1, enums and integers as integers, decimal as a floating-point number (exact to 15 significant
//   digits), Guid as a 16-byte blob. Declare columns with SQL Server's type names (bigint, int, bit,
//   decimal(23,8), datetime, nvarchar(n), uniqueidentifier, varbinary); an identity key is
//   "Id INTEGER PRIMARY KEY AUTOINCREMENT". Text comparisons are case-sensitive unless a column says
//   COLLATE NOCASE, and CHARINDEX (string Contains) is case-sensitive.
namespace Dallanix.Data
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Infrastructure.DependencyResolution;
    using System.Data.SQLite;
    using System.Collections.Generic;
    using System.Data.Common;

    /// <summary>
    /// Creates a stand-in database: a new SQLite file holding the tables and views of the embedded
    /// Schema.sql.
    /// </summary>
    public static class SqlServerStandIn
    {
        public const string ProviderInvariantName = "System.Data.SQLite";

        /// <summary>
        /// Opens (and so creates) the database named by the connection string and runs Schema.sql on it.
        /// The database must be new: the schema's CREATE statements fail on tables that already exist.
        /// </summary>
        public static void CreateDatabase(string connectionString)
        {
            using (var connection = new SQLiteConnection(connectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = SqlServerStandInProcedures.Schema();
                    command.ExecuteNonQuery();
                }
            }
        }
    }

    /// <summary>
    /// Registers the stand-in with Entity Framework: the provider factory and services for
    /// "System.Data.SQLite", a connection factory that opens SQLite for the contexts' connection
    /// strings, and no database initializer (EF's SQLite provider can't create or migrate databases).
    /// </summary>
    public class SqlServerStandInConfiguration : DbConfiguration
    {
        public SqlServerStandInConfiguration()
        {
            SetProviderFactory(SqlServerStandIn.ProviderInvariantName, SqlServerStandInFactory.Instance);
            SetProviderServices(SqlServerStandIn.ProviderInvariantName, SqlServerStandInProviderServices.Instance);
            SetDefaultConnectionFactory(new SqlServerStandInConnectionFactory());
            AddDependencyResolver(new NullInitializerResolver());
        }

        private class SqlServerStandInConnectionFactory : IDbConnectionFactory
        {
            public DbConnection CreateConnection(string nameOrConnectionString)
            {
                return new SqlServerStandInConnection(nameOrConnectionString);
            }
        }

        /// <summary>
        /// Answers every context's IDatabaseInitializer with a NullDatabaseInitializer.
        /// </summary>
        private class NullInitializerResolver : IDbDependencyResolver
        {
            public object GetService(Type type, object key)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IDatabaseInitializer<>))
                {
                    return Activator.CreateInstance(typeof(NullDatabaseInitializer<>).MakeGenericType(type.GetGenericArguments()));
                }
                return null;
            }

            public IEnumerable<object> GetServices(Type type, object key)
            {
                var service = GetService(type, key);
                return service == null ? new object[0] : new[] { service };
            }
        }
    }
}
