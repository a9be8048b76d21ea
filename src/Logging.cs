/*
 * Writes each message to standard output after an upper-case level tag. An exception is written at
 * ERROR as the message followed by the exception's ToString.
 */
namespace Bgp
{
    public static class Logging
    {
        public static void Debug(string message)
        {
            Console.WriteLine($"DEBUG: {message}");
        }

        public static void Info(string message)
        {
            Console.WriteLine($"INFO: {message}");
        }

        public static void Warning(string message)
        {
            Console.WriteLine($"WARNING: {message}");
        }

        public static void Error(string message)
        {
            Console.WriteLine($"ERROR: {message}");
        }

        public static void LogException(Exception ex, string message)
        {
            // A null message interpolates as empty, leaving two spaces, for example "ERROR:
            // System.IO.IOException: disk full".
            Console.WriteLine($"ERROR: {message} {ex}");
        }
    }
}
