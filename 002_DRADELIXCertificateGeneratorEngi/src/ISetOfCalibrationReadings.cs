using System.Collections.Generic;

namespace DRADELIX.Certificate.Generator.Engine
{
    /// <summary>
    /// The probe readings taken at one nominated set point.
    /// </summary>
    public interface ISetOfCalibrationReadings
    {
        double NominatedValue { get; }

        List<double> Readings { get; }
    }
}
