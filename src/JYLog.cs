using System.Diagnostics;

namespace VELROLIN
{
    /// <summary>
    /// Writes one formatted line per call to System.Diagnostics.Trace, with its level as the
    /// category.
    /// </summary>
    internal static class JYLog
    {
        public static void Print(string format, params object[] args)
        {
            Print(JYLogLevel.INFO, format, args);
        }

        public static void Print(JYLogLevel level, string format, params object[] args)
        {
            Trace.WriteLine(string.Format(format, args), level.ToString());
        }
    }
}
