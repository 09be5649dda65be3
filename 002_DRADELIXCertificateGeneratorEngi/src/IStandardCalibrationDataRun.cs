using System.Collections.Generic;

namespace DRADELIX.Certificate.Generator.Engine
{
    /// <summary>
    /// A calibration run with its reading sets, as the results tables read it.
    /// </summary>
    public interface IStandardCalibrationDataRun : ICalibrationDataRun
    {
        string LoggerName { get; }

        int NumberOfProbes { get; }

        int? FirstProbeId { get; }

        double? CalibrationTolerance { get; }

        List<ISetOfCalibrationReadings> SetOfCalibrationReadings { get; }
    }
}
