/*
 * Writes library messages to the console behind a "[DORDAVIO] " prefix.
 */
using System;

namespace DORDAVIO.Serialization
{
    public static class DORDAVIODebugLogger
    {
        public static void Log(string message)
        {
            Console.WriteLine("[DORDAVIO] " + message);
        }
    }
}
