using System;

namespace Core.Interface
{
    /// <summary>
    /// A system error wrapped with its severity and category; the original exception is kept as
    /// InnerException.
    /// </summary>
    public class DallaNixException : Exception
    {
        public DallaNixException(ErrorLevel errorLevel, LogType logType, Exception innerException)
            : base(innerException.Message, innerException)
        {
            ErrorLevel = errorLevel;
            LogType = logType;
        }

        public ErrorLevel ErrorLevel { get; private set; }

        public LogType LogType { get; private set; }

        public static Exception CreateSystemException(ErrorLevel errorLevel, LogType logType, Exception innerException)
        {
            return new DallaNixException(errorLevel, logType, innerException);
        }
    }
}
