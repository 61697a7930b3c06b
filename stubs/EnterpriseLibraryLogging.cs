// Stands in for Microsoft Enterprise Library Logging (Microsoft.Practices.EnterpriseLibrary.Logging),
// which no package registry serves. Only Logger.Write(object) is used: the entry goes to
// System.Diagnostics.Trace.
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public static class Logger
    {
        public static void Write(object message)
        {
            Trace.WriteLine(message);
        }
    }
}
