/*
 * Maintenance check result; the integer status is mapped by its converter, and only
 * MaintenanceStatus.All counts as maintenance.
 */
namespace Domain.BL.Maintenance
{
    using Newtonsoft.Json;

    public class Maintenance
    {
        [JsonProperty("status")]
        [JsonConverter(typeof(MaintenanceStatusJsonConverter))]
        public MaintenanceStatus Status { get; set; }

        public bool IsMaintenance
        {
            get
            {
                return this.Status == MaintenanceStatus.All;
            }
        }

    }
}
