/*
 * Defines the device id event kinds and the sender interface that metrics go through. It also
 * provides a direct sender that POSTs the JSON object {name, data} to an endpoint.
 */
using System.Net;
using System.Net.Http.Json;

namespace Box.Metrics.Reporter
{
    public static class MetricsConfig
    {
        public enum EventTypes
        {
            DeviceIdChanged,
            DeviceIdGeneratorError,
            NewDeviceIdCreated,
            CheckSkippedNewerVersionFound
        }
    }

    public interface IMetricsSender
    {
        Task RecordSingleMetricAsync(string name, Dictionary<string, string> data);
    }

    public static class DirectMetricsSender
    {
        /// <summary>
        /// One static client is reused for every send instead of creating a client per call.
        /// </summary>
        private static readonly HttpClient client = new HttpClient();

        public static async Task<bool> SendMetricToJsonGen204Async(string name, Dictionary<string, string> data, string endpoint)
        {
            HttpResponseMessage response = await client.PostAsJsonAsync(endpoint, new { name, data });
            // Only a 204 counts as success, so a 200 also returns false. Network failures throw
            // instead of returning false.
            return response.StatusCode == HttpStatusCode.NoContent;
        }
    }
}
