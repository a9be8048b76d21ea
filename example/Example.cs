/*
 * Runs every logger level once, then sends the same four device id events through two metrics
 * setups: a per-user one that hands events to a sender printing them to the console, and a
 * per-machine one with no sender that posts to the endpoint given as the first command-line
 * argument.
 */
#:project ../src/Utilities.csproj
#:property PublishAot=false
using Box.Desktop.DeviceId;
using Box.Metrics.Reporter;
using Box.Utilities.Util;

DeviceIdCheckerLogger logger = new DeviceIdCheckerLoggerImpl();
logger.Debug("checking the device id");
logger.Info("device id found");
logger.Warning("device id differs");
logger.Error("device id not saved");
logger.LogException(new IOException("disk full"));

// Both entries are built before the loop starts, so running without an argument makes args[0]
// throw before any metric is recorded.
foreach (DeviceIdCheckerMetrics metrics in new DeviceIdCheckerMetrics[]
{
    new DeviceIdCheckerMetricsImpl(new PrintingSender(), false, null),
    new DeviceIdCheckerMetricsImpl(null, true, args[0])
})
{
    metrics.RecordDeviceIdChanged("old-device-id");
    metrics.RecordDeviceIdGeneratorError("no disk serial");
    metrics.RecordNewDeviceIdCreated();
    metrics.RecordCheckSkippedNewerVersionFound();
}
// The Record methods return void, so this pause gives the HTTP posts still running in the
// background time to finish before the process exits.
await Task.Delay(1000);

class PrintingSender : IMetricsSender
{
    public Task RecordSingleMetricAsync(string name, Dictionary<string, string> data)
    {
        Console.WriteLine($"Sender: {name} {string.Join(", ", data)}");
        return Task.CompletedTask;
    }
}
