/*
 * Declares the abstract logger and metrics contracts for device id checking, plus a helper that
 * gives each installation a lasting id stored in a file. Every contract method takes caller-info
 * parameters, so the compiler fills in the calling file and, for the logger, the line and member
 * name too. Callers then pass only the message or event detail.
 */
using System.Runtime.CompilerServices;

namespace Box.Desktop.DeviceId
{
    public enum ArgStop
    {
        None
    }

    public abstract class DeviceIdCheckerLogger
    {
        /// <summary>
        /// ArgStop's only value, None, is the default. The caller file, line and member are
        /// supplied at each call site unless passed explicitly.
        /// </summary>
        public abstract void Debug(string message, ArgStop stop = ArgStop.None, [CallerFilePath] string filePath = null, [CallerLineNumber] int lineNumber = 0, [CallerMemberName] string callerName = null);

        public abstract void Error(string message, ArgStop stop = ArgStop.None, [CallerFilePath] string filePath = null, [CallerLineNumber] int lineNumber = 0, [CallerMemberName] string callerName = null);

        public abstract void Info(string message, ArgStop stop = ArgStop.None, [CallerFilePath] string filePath = null, [CallerLineNumber] int lineNumber = 0, [CallerMemberName] string callerName = null);

        /// <summary>
        /// The message is optional and defaults to null, so a call may pass only the exception.
        /// </summary>
        public abstract void LogException(System.Exception ex, string message = null, ArgStop stop = ArgStop.None, [CallerFilePath] string filePath = null, [CallerLineNumber] int lineNumber = 0, [CallerMemberName] string callerName = null);

        public abstract void Warning(string message, ArgStop stop = ArgStop.None, [CallerFilePath] string filePath = null, [CallerLineNumber] int lineNumber = 0, [CallerMemberName] string callerName = null);
    }

    public abstract class DeviceIdCheckerMetrics
    {
        /// <summary>
        /// The metrics methods capture only the calling file path, not the line or member.
        /// </summary>
        public abstract void RecordDeviceIdChanged(string oldDeviceId, [CallerFilePath] string filePath = null);

        public abstract void RecordDeviceIdGeneratorError(string errorInfo, [CallerFilePath] string filePath = null);

        public abstract void RecordNewDeviceIdCreated([CallerFilePath] string filePath = null);

        public abstract void RecordCheckSkippedNewerVersionFound([CallerFilePath] string filePath = null);
    }

    public static class DeviceIdHelper
    {
        /// <summary>
        /// Picks the machine-wide or per-user application data folder and looks for an
        /// installation-id file under a DeviceId subfolder. On Linux, LocalApplicationData follows
        /// XDG_DATA_HOME.
        /// </summary>
        public static string GetInstallationId(bool isPerMachine)
        {
            string folder = Path.Combine(Environment.GetFolderPath(isPerMachine
                ? Environment.SpecialFolder.CommonApplicationData
                : Environment.SpecialFolder.LocalApplicationData), "DeviceId");
            string file = Path.Combine(folder, "installation-id");
            // The first call writes a new GUID. Every later call reads that same text back, so the
            // id stays stable across runs. Contents are returned untrimmed, and I/O or permission
            // failures throw.
            if (!File.Exists(file))
            {
                Directory.CreateDirectory(folder);
                File.WriteAllText(file, Guid.NewGuid().ToString());
            }
            return File.ReadAllText(file);
        }
    }
}
