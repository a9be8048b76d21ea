/*
 * The test class acts as its own IMetricsSender and stores each data dictionary it receives, so
 * the per-user test can inspect what was sent. The per-machine test instead passes no sender,
 * listens on a free loopback port and reads the HTTP body that gets posted there.
 */
using System.Net;
using System.Net.Sockets;
using Box.Desktop.DeviceId;
using Box.Metrics.Reporter;
using Box.Utilities.Util;
using Xunit;

public class MetricsTests : IMetricsSender
{
    private readonly List<Dictionary<string, string>> received = new();

    Task IMetricsSender.RecordSingleMetricAsync(string name, Dictionary<string, string> data)
    {
        received.Add(data);
        return Task.CompletedTask;
    }

    [Fact]
    public void PerUserEventsGoToTheSenderHandedIn()
    {
        // Points per-user application data on Linux at a new empty temp directory, so the test
        // does not start with an installation id left over from earlier runs.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
        DeviceIdCheckerMetrics metrics = new DeviceIdCheckerMetricsImpl(this, false, null);

        metrics.RecordDeviceIdChanged("old-id");
        metrics.RecordNewDeviceIdCreated();
        metrics.RecordNewDeviceIdCreated();

        Assert.Equal("DeviceIdChanged", received[0]["event_type"]);
        Assert.Equal("old-id", received[0]["result"]);
        Assert.EndsWith("MetricsTests.cs", received[0]["result_details"]);
        Assert.Equal("NewDeviceIdCreated", received[1]["event_type"]);
        Assert.True(Guid.TryParse(received[1]["result"], out _));
        // The two creation events must carry the same GUID, which means the id is reused rather
        // than generated again.
        Assert.Equal(received[1]["result"], received[2]["result"]);
    }

    [Fact]
    public async Task PerMachineEventsArePostedToTheEndpoint()
    {
        // Binding port 0 lets the OS pick a free port. The port is read and then released so that
        // HttpListener can take it.
        TcpListener port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        string endpoint = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/";
        port.Stop();
        using HttpListener listener = new HttpListener();
        listener.Prefixes.Add(endpoint);
        listener.Start();
        DeviceIdCheckerMetrics metrics = new DeviceIdCheckerMetricsImpl(null, true, endpoint);

        metrics.RecordDeviceIdGeneratorError("no disk serial");

        // RecordDeviceIdGeneratorError returns void, so the POST arrives in the background and the
        // test waits for it here. The reply is 204 so the sender sees success.
        HttpListenerContext context = await listener.GetContextAsync();
        string body = await new StreamReader(context.Request.InputStream).ReadToEndAsync();
        context.Response.StatusCode = 204;
        context.Response.Close();
        // The keys must appear next to each other and in the order Data() inserts them.
        Assert.Contains("\"installation_type\":\"PerMachine\",\"event_type\":\"DeviceIdGeneratorError\",\"result\":\"no disk serial\"", body);
    }
}
