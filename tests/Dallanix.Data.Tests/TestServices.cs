using System;
using System.IO;
using Core.Interface;
using Xunit;

// One database, one settings file: the tests share process-wide settings, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dallanix.Data.Tests
{
    /// <summary>
    /// Points the library's settings at this machine's services (started by .ci/run): a new SQLite
    /// database for the SQL stand-in, redis-server on 127.0.0.1:6379 and the MongoDB stand-in.
    /// </summary>
    public static class TestServices
    {
        public static readonly string MongoUrl =
            Environment.GetEnvironmentVariable("MONGO_URL") ?? "mongodb://127.0.0.1:27117";
        public static readonly string Folder =
            Path.Combine(Path.GetTempPath(), "dallanix-tests-" + Guid.NewGuid().ToString("N"));

        static TestServices()
        {
            Directory.CreateDirectory(Folder);
            SetAppSetting("Redis", Environment.GetEnvironmentVariable("REDIS") ?? "127.0.0.1");
            SetAppSetting("GLMongodbCancellationToken", "30");
        }

        /// <summary>Writes an appSettings entry of the running program's config file and reloads it.</summary>
        public static void SetAppSetting(string key, string value)
        {
            var config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
            config.AppSettings.Settings.Remove(key);
            config.AppSettings.Settings.Add(key, value);
            config.Save(System.Configuration.ConfigurationSaveMode.Modified);
            System.Configuration.ConfigurationManager.RefreshSection("appSettings");
        }

        /// <summary>A new database with the schema, named by the DBConnection setting.</summary>
        public static InvoicingEntities NewDatabase()
        {
            string cs = "Data Source=" + Path.Combine(Folder, Guid.NewGuid().ToString("N") + ".db") + ";Foreign Keys=True";
            SqlServerStandIn.CreateDatabase(cs);
            SetAppSetting("DBConnection", cs);
            return new InvoicingEntities();
        }

        /// <summary>A context on a new, empty database of the MongoDB stand-in.</summary>
        public static MongoDBContext NewMongo()
        {
            return new MongoDBContext(MongoUrl, "t" + Guid.NewGuid().ToString("N"));
        }
    }
}
