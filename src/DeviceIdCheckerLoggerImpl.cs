/*
 * Adapts device-id checker logging to the application's Logging facility. Each level override
 * prefixes the message with "DeviceId::", the compiler-supplied calling member name and line
 * number, and forwards it to the matching Logging method; the stop argument and caller file path
 * are accepted but left out of the output.
 */
using System.Runtime.CompilerServices;
using Bgp;
using Box.Desktop.DeviceId;

namespace Box.Utilities.Util
{
    public class DeviceIdCheckerLoggerImpl : DeviceIdCheckerLogger
    {
        public override void Debug(string message, ArgStop stop = ArgStop.None, [CallerFilePath] string filePath = null, [CallerLineNumber] int lineNumber = 0, [CallerMemberName] string callerName = null)
        {
            Logging.Debug($"DeviceId::{callerName}({lineNumber}): {message}");
        }

        public override void Error(string message, ArgStop stop = ArgStop.None, [CallerFilePath] string filePath = null, [CallerLineNumber] int lineNumber = 0, [CallerMemberName] string callerName = null)
        {
            Logging.Error($"DeviceId::{callerName}({lineNumber}): {message}");
        }

        public override void Info(string message, ArgStop stop = ArgStop.None, [CallerFilePath] string filePath = null, [CallerLineNumber] int lineNumber = 0, [CallerMemberName] string callerName = null)
        {
            Logging.Info($"DeviceId::{callerName}({lineNumber}): {message}");
        }

        public override void LogException(System.Exception ex, string message = null, ArgStop stop = ArgStop.None, [CallerFilePath] string filePath = null, [CallerLineNumber] int lineNumber = 0, [CallerMemberName] string callerName = null)
        {
            // A null message interpolates as empty text, so the logged text ends with "): " after
            // the prefix and the exception carries the detail.
            Logging.LogException(ex, $"DeviceId::{callerName}({lineNumber}): {message}");
        }

        public override void Warning(string message, ArgStop stop = ArgStop.None, [CallerFilePath] string filePath = null, [CallerLineNumber] int lineNumber = 0, [CallerMemberName] string callerName = null)
        {
            Logging.Warning($"DeviceId::{callerName}({lineNumber}): {message}");
        }
    }
}
