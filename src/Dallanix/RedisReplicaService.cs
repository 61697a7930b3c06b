/*
 * Holds one process-wide Redis connection to the host named by the RedisReplica app setting, on
 * the fixed port 6379. The static constructor only builds the options and a Lazy wrapper, so no
 * network work happens at type load. The actual connect runs on the first read of Connection,
 * either directly or through Connect, which hands out an IDatabase. Dispose closes and disposes
 * that shared instance.
 */
using Core.Util;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using StackExchange.Redis;
using System;

namespace Dallanix
{
    class RedisReplicaService
    {
        private static string _redisEndPoint;

        private static Lazy<ConnectionMultiplexer> LazyConnection;

        static RedisReplicaService()
        {
            _redisEndPoint = ConfigurationManager.GetAppSetting("RedisReplica");
            try
            {
                // With AbortOnConnectFail false, Connect returns even if the server is
                // unreachable, and the multiplexer keeps retrying in the background.
                var redisOptions = new ConfigurationOptions()
                {
                    EndPoints = { { _redisEndPoint, 6379 } },
                    AbortOnConnectFail = false
                };
                // Lazy's default thread-safe mode runs this factory at most once, even when
                // several threads read Value together.
                LazyConnection = new Lazy<ConnectionMultiplexer>(() =>
                {
                    return ConnectionMultiplexer.Connect(redisOptions);
                });
            }
            catch (Exception e)
            {
                // Rethrown, so every use of the service reports the setup error.
                Logger.Write(e);
                throw;
            }
        }

        public static ConnectionMultiplexer Connection
        {
            get
            {
                return LazyConnection.Value;
            }
        }

        public static IDatabase Connect()
        {
            try
            {
                // GetDatabase gives a lightweight handle over the shared connection, so callers
                // can request one per use.
                return Connection.GetDatabase();
            }
            catch (Exception e)
            {
                Logger.Write(e);
                throw e;
            }
        }

        public static void Dispose()
        {
            try
            {
                if (Connection != null)
                {
                    // Passing true lets queued commands finish before the connection closes.
                    Connection.Close(true);
                    Connection.Dispose();
                }
            }
            catch (Exception e)
            {
                Logger.Write(e);
                throw e;
            }
        }
    }      
}
