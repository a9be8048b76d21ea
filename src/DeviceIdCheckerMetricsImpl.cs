/*
 * Reports device-id checker events as metrics. Each public Record method maps to an event type and
 * passes a result string to RecordMetric, with the caller's file path as result details.
 * RecordMetric builds a DeviceIdMetric tagged per-machine or per-user and sends it. Per-machine
 * installs post directly to the configured endpoint, while per-user installs go through the
 * injected sender; neither send is awaited, so the info log marks dispatch, not delivery.
 */
using System.Runtime.CompilerServices;
using Bgp;
using Box.Desktop.DeviceId;
using Box.Metrics.Reporter;
using Box.Metrics.Reporter.Metrics;

namespace Box.Utilities.Util
{
    public class DeviceIdCheckerMetricsImpl : DeviceIdCheckerMetrics
    {
        private readonly IMetricsSender metricsSender;
        /// <summary>
        /// Decides both the installation type stamped on each metric and which send path
        /// RecordMetric takes.
        /// </summary>
        private readonly bool isPerMachine;
        private readonly string metricsEndpoint;

        public DeviceIdCheckerMetricsImpl(IMetricsSender sender, bool isPerMachine, string metricsEndpoint)
        {
            this.metricsSender = sender;
            this.isPerMachine = isPerMachine;
            this.metricsEndpoint = metricsEndpoint;
        }

        public override void RecordDeviceIdChanged(string oldDeviceId, [CallerFilePath] string filePath = null)
        {
            RecordMetric(MetricsConfig.EventTypes.DeviceIdChanged, oldDeviceId, filePath);
        }

        public override void RecordDeviceIdGeneratorError(string errorInfo, [CallerFilePath] string filePath = null)
        {
            RecordMetric(MetricsConfig.EventTypes.DeviceIdGeneratorError, errorInfo, filePath);
        }

        public override void RecordNewDeviceIdCreated([CallerFilePath] string filePath = null)
        {
            // The installation id is looked up on every call, using the same per-machine flag as
            // the send path.
            string installationId = DeviceIdHelper.GetInstallationId(isPerMachine);
            RecordMetric(MetricsConfig.EventTypes.NewDeviceIdCreated, installationId, filePath);
        }

        public override void RecordCheckSkippedNewerVersionFound([CallerFilePath] string filePath = null)
        {
            // This event has no value to report, so the result is empty.
            RecordMetric(MetricsConfig.EventTypes.CheckSkippedNewerVersionFound, "", filePath);
        }

        /// <summary>
        /// The public callers pass their compiler-supplied file path as result_details, recording
        /// which source file raised the event.
        /// </summary>
        private void RecordMetric(MetricsConfig.EventTypes type, string result = "", string result_details = "")
        {
            DeviceIdMetric metric = new DeviceIdMetric(
                isPerMachine ? Metric.InstalationTypes.PerMachine : Metric.InstalationTypes.PerUser, type);
            metric.Result = result;
            metric.ResultDetails = result_details;

            if (isPerMachine)
            {
                DirectMetricsSender.SendMetricToJsonGen204Async(metric.Name, metric.Data(), this.metricsEndpoint);
            }
            else
            {
                this.metricsSender.RecordSingleMetricAsync(metric.Name, metric.Data());
            }

            Logging.Info($"Recorded {type} metric.");
        }
    }
}
