using System;

namespace Core.Interface
{
    /// <summary>
    /// A system error: the original exception is kept as InnerException and gives the message. The
    /// severity and category that callers pass are not kept.
    /// </summary>
    public class DallaNixException : Exception
    {
        public DallaNixException(ErrorLevel errorLevel, LogType logType, Exception innerException)
            : base(innerException.Message, innerException)
        {
        }

        public static Exception CreateSystemException(ErrorLevel errorLevel, LogType logType, Exception innerException)
        {
            return new DallaNixException(errorLevel, logType, innerException);
        }
    }
}
