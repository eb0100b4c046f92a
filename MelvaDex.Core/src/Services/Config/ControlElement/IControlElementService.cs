/*
 * Reads single double settings (thresholds, scan resolution and scan series duration) on top of
 * the ControlElementModel database service.
 */
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.Services.Database;

namespace MelvaDex.Core.Services.Config.ControlElement
{
    public interface IControlElementService : IDatabaseService<ControlElementModel>
    {
        double GetGreenThreshold();

        double GetYellowThreshold();

        double GetScanResolution();

        double GetDurationScanSeries();
    }
}
