/*
 * Writes log lines to the console with a millisecond time stamp and a level tag; every public
 * method ends in write, whose lock prints one line at a time.
 */
using System;

/// <summary>
/// The client's log: one line per call on the console, with its level.
/// </summary>
public static class Dbg
{
    static readonly object lock_console = new object();

    static void write(string level, string message)
    {
        lock (lock_console)
        {
            Console.WriteLine("{0:HH:mm:ss.fff} {1} {2}", DateTime.Now, level, message);
        }
    }

    public static void log(string message, bool force = false)
    {
        write("LOG ", message);
    }

    public static void logFormat(string format, params object[] args)
    {
        write("LOG ", string.Format(format, args));
    }

    public static void logWarning(string format, params object[] args)
    {
        write("WARN", string.Format(format, args));
    }

    public static void logErr(string format, params object[] args)
    {
        // With no arguments the error text goes out as given, so braces in it are not read as
        // format items.
        write("ERR ", args.Length == 0 ? format : string.Format(format, args));
    }
}
