// Stand-in for SQL Server: Entity Framework's provider services for the SQLite stand-in. They hand
// everything to System.Data.SQLite.EF6's own SQLiteProviderServices, except two things: the provider
// manifest, which that provider fails to build over System.Data.SQLite 2.0.4 ("The provider did not
// return a ProviderManifest instance": its constructor calls a SQLiteConnection.ParseConnectionString
// overload that 2.0.4 lacks), so it is built here without that call; and the commands, which come back
// wrapped in SqlServerStandInCommand (see SqlServerStandInConnection.cs).
namespace Dallanix.Data
{
    using System;
    using System.Data.Common;
    using System.Data.Entity.Core.Common;
    using System.Data.Entity.Core.Common.CommandTrees;
    using System.Data.SQLite;
    using System.Data.SQLite.EF6;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Xml;

    internal class SqlServerStandInProviderServices : DbProviderServices
    {
        public static readonly SqlServerStandInProviderServices Instance = new SqlServerStandInProviderServices();

        // Dates are stored as ISO 8601 text, the System.Data.SQLite default.
        private const string ManifestToken = "ISO8601";

        private readonly DbProviderServices sqliteServices =
            (DbProviderServices)((IServiceProvider)SQLiteProviderFactory.Instance).GetService(typeof(DbProviderServices));

        private readonly Lazy<DbProviderManifest> manifest = new Lazy<DbProviderManifest>(CreateManifest);

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return ManifestToken;
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return manifest.Value;
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            return new StandInCommandDefinition(sqliteServices.CreateCommandDefinition(providerManifest, commandTree));
        }

        /// <summary>
        /// The provider's own SQLiteProviderManifest (its SQL generator needs that type), set up as its
        /// constructor would for the token "ISO8601": the provider's manifest XML, ISO 8601 dates of
        /// unspecified kind, Guids as blobs (System.Data.SQLite's BinaryGUID default).
        /// </summary>
        private static DbProviderManifest CreateManifest()
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            var type = typeof(SQLiteProviderFactory).Assembly.GetType("System.Data.SQLite.EF6.SQLiteProviderManifest", true);
            var manifest = RuntimeHelpers.GetUninitializedObject(type);
            var xml = (XmlReader)type.GetMethod("GetProviderManifest", flags).Invoke(null, null);
            typeof(DbXmlEnabledProviderManifest).GetConstructor(flags, null, new[] { typeof(XmlReader) }, null).Invoke(manifest, new object[] { xml });
            type.GetField("_dateTimeFormat", flags).SetValue(manifest, SQLiteDateFormats.ISO8601);
            type.GetField("_dateTimeKind", flags).SetValue(manifest, DateTimeKind.Unspecified);
            type.GetField("_dateTimeFormatString", flags).SetValue(manifest, null);
            type.GetField("_binaryGuid", flags).SetValue(manifest, true);
            return (DbProviderManifest)manifest;
        }

        private class StandInCommandDefinition : DbCommandDefinition
        {
            private readonly DbCommandDefinition sqliteDefinition;

            public StandInCommandDefinition(DbCommandDefinition sqliteDefinition)
            {
                this.sqliteDefinition = sqliteDefinition;
            }

            public override DbCommand CreateCommand()
            {
                return new SqlServerStandInCommand((SQLiteCommand)sqliteDefinition.CreateCommand());
            }
        }
    }
}
