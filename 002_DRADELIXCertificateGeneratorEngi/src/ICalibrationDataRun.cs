using System;

namespace DRADELIX.Certificate.Generator.Engine
{
    /// <summary>
    /// What a certificate writer reads from a calibration run for the parts common to every
    /// certificate.
    /// </summary>
    public interface ICalibrationDataRun
    {
        string SerialNumber { get; }

        string FullDRADELIXLoggerName { get; }

        DateTime DateTimeCalibrated { get; }

        DateTime DateTimeCreated { get; }

        string CalibrationUser { get; }

        string QualityCalibrationParagraph { get; }

        string ISOCompliesRules { get; }

        string CalibrationEquipmentName { get; }

        string CalibrationEquipmentSerialNumbers { get; }

        string CalibrationEquipmentTraceability { get; }

        double Temperature { get; }

        TemperatureUnits TemperatureUnits { get; }

        double Humidity { get; }

        double Pressure { get; }
    }
}
