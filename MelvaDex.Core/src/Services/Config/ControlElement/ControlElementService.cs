/*
 * Reads numeric settings from stored control-element records, each found under a fixed id such as
 * "green_threshold" or "scan_resolution". Every getter returns that record's Value as a double.
 */
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.Services.Database;

namespace MelvaDex.Core.Services.Config.ControlElement
{
    public class ControlElementService : DatabaseService<ControlElementModel>, IControlElementService
    {
        public double GetGreenThreshold()
        {
            return this.Read("green_threshold").Value;
        }

        public double GetYellowThreshold()
        {
            return this.Read("yellow_threshold").Value;
        }

        public double GetScanResolution()
        {
            return this.Read("scan_resolution").Value;
        }

        public double GetDurationScanSeries()
        {
            return this.Read("duration_scan_series").Value;
        }
    }
}
