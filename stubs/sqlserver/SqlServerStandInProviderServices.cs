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
    using System.Collections.ObjectModel;
    using System.Data.Entity.Core.Common.CommandTrees;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.Linq;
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
            var xml = new XmlDocument();
            xml.Load((XmlReader)type.GetMethod("GetProviderManifest", flags).Invoke(null, null));
            // SQL Server's "text" type (Gallery.Name's [Column(TypeName = "text")]) is missing from
            // the provider's manifest: it is added as a copy of "varchar", and since the provider's
            // GetEdmType doesn't know its name, that one type answers through TextTypeManifest.
            var varchar = (XmlElement)xml.SelectSingleNode("//*[local-name()='Type'][@Name='varchar']");
            var text = (XmlElement)varchar.CloneNode(true);
            text.SetAttribute("Name", "text");
            varchar.ParentNode.AppendChild(text);
            typeof(DbXmlEnabledProviderManifest).GetConstructor(flags, null, new[] { typeof(XmlReader) }, null).Invoke(manifest, new object[] { new XmlNodeReader(xml) });
            type.GetField("_dateTimeFormat", flags).SetValue(manifest, SQLiteDateFormats.ISO8601);
            type.GetField("_dateTimeKind", flags).SetValue(manifest, DateTimeKind.Unspecified);
            type.GetField("_dateTimeFormatString", flags).SetValue(manifest, null);
            type.GetField("_binaryGuid", flags).SetValue(manifest, true);
            var textType = ((DbProviderManifest)manifest).GetStoreTypes().Single(t => t.Name == "text");
            typeof(PrimitiveType).GetProperty("ProviderManifest", flags).SetValue(textType, new TextTypeManifest((DbProviderManifest)manifest));
            return (DbProviderManifest)manifest;
        }

        /// <summary>
        /// The provider's manifest, except that the store type "text" maps to a non-Unicode string.
        /// </summary>
        private class TextTypeManifest : DbProviderManifest
        {
            private readonly DbProviderManifest sqliteManifest;

            public TextTypeManifest(DbProviderManifest sqliteManifest)
            {
                this.sqliteManifest = sqliteManifest;
            }

            public override string NamespaceName { get { return sqliteManifest.NamespaceName; } }
            public override ReadOnlyCollection<PrimitiveType> GetStoreTypes() { return sqliteManifest.GetStoreTypes(); }
            public override ReadOnlyCollection<EdmFunction> GetStoreFunctions() { return sqliteManifest.GetStoreFunctions(); }
            public override ReadOnlyCollection<FacetDescription> GetFacetDescriptions(EdmType edmType) { return sqliteManifest.GetFacetDescriptions(edmType); }
            public override TypeUsage GetStoreType(TypeUsage edmType) { return sqliteManifest.GetStoreType(edmType); }
            protected override XmlReader GetDbInformation(string informationType) { return sqliteManifest.GetInformation(informationType); }

            public override TypeUsage GetEdmType(TypeUsage storeType)
            {
                return storeType.EdmType.Name == "text"
                    ? TypeUsage.CreateStringTypeUsage(PrimitiveType.GetEdmPrimitiveType(PrimitiveTypeKind.String), false, false)
                    : sqliteManifest.GetEdmType(storeType);
            }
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
