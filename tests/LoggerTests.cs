/*
 * Captures console output in a StringWriter and checks that the logger writes the level, a
 * "DeviceId::" prefix with the calling member and line, and then the message.
 */
using System.Runtime.CompilerServices;
using Box.Desktop.DeviceId;
using Box.Utilities.Util;
using Xunit;

public class LoggerTests
{
    [Fact]
    public void MessagesReachTheLogWithTheCallerPrefix()
    {
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        DeviceIdCheckerLogger logger = new DeviceIdCheckerLoggerImpl();

        // Line() sits on the same source line, so CallerLineNumber gives it the line of the
        // logging call just before it.
        logger.Warning("id differs"); int warningLine = Line();
        logger.LogException(new IOException("disk full")); int exceptionLine = Line();

        Assert.Contains($"WARNING: DeviceId::MessagesReachTheLogWithTheCallerPrefix({warningLine}): id differs", log.ToString());
        // The double space comes from LogException being called with no message.
        Assert.Contains($"ERROR: DeviceId::MessagesReachTheLogWithTheCallerPrefix({exceptionLine}):  System.IO.IOException: disk full", log.ToString());
    }

    private static int Line([CallerLineNumber] int line = 0)
    {
        return line;
    }
}
