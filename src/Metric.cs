/*
 * DeviceIdMetric packs one device id event into the fixed name "device_id" and four string fields.
 * Both enums are rendered by their member names, for example PerMachine and
 * DeviceIdGeneratorError.
 */
namespace Box.Metrics.Reporter.Metrics
{
    public abstract class Metric
    {
        public enum InstalationTypes
        {
            PerMachine,
            PerUser
        }
    }

    public class DeviceIdMetric : Metric
    {
        private readonly InstalationTypes installationType;
        private readonly MetricsConfig.EventTypes eventType;

        public DeviceIdMetric(InstalationTypes installationType, MetricsConfig.EventTypes eventType)
        {
            this.installationType = installationType;
            this.eventType = eventType;
        }

        public string Name => "device_id";

        public string Result { get; set; }

        public string ResultDetails { get; set; }

        /// <summary>
        /// Each call builds a new dictionary, so later changes to Result do not alter data already
        /// returned. An unset Result or ResultDetails appears as a null value.
        /// </summary>
        public Dictionary<string, string> Data()
        {
            return new Dictionary<string, string>
            {
                ["installation_type"] = installationType.ToString(),
                ["event_type"] = eventType.ToString(),
                ["result"] = Result,
                ["result_details"] = ResultDetails
            };
        }
    }
}
