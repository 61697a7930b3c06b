/*
 * Gives the whole process one shared Redis connection, built from the Redis app setting and
 * reached through static members. The static constructor only prepares the options and the Lazy
 * wrapper. The real connect happens the first time Connection or Connect is read. Dispose closes
 * and releases that shared connection.
 */
using Microsoft.Practices.EnterpriseLibrary.Logging;
using StackExchange.Redis;
using System;
using Core.Util;

namespace Dallanix.Data
{
    internal class RedisService
    {
        private static string _redisEndPoint;
        private static Lazy<ConnectionMultiplexer> LazyConnection;

        static RedisService()
        {
            _redisEndPoint = ConfigurationManager.GetAppSetting("Redis");
            try
            {
                // The port is fixed at 6379, so the setting supplies only the host. Because
                // AbortOnConnectFail is false, Connect returns even when the server cannot be
                // reached and keeps retrying in the background.
                var configurationOptions = new ConfigurationOptions
                {
                    EndPoints =
                    {
                        {_redisEndPoint, 6379}
                    },
                    AbortOnConnectFail = false,
                };

                // Lazy's default thread-safe mode runs Connect only once, even when several
                // threads ask for the connection at the same time.
                LazyConnection = new Lazy<ConnectionMultiplexer>(() =>
                {

                    return ConnectionMultiplexer.Connect(configurationOptions);
                });
            }
            catch (Exception ex)
            {
                // Rethrown, so every use of the service reports the setup error.
                Logger.Write(ex);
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
                return Connection.GetDatabase();
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
                throw ex;
            }


        }

        public static void Dispose()
        {
            try
            {
                if (Connection != null)
                {
                    Connection.Close();
                    Connection.Dispose();
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
                throw ex;
            }
        }
    }
}
