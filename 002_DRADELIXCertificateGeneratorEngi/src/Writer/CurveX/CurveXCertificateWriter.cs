/*
 * Draws the calibration results section of a certificate for a standard run, on top of the base
 * CertificateWriter, which gets the same run. ResultsTables lays out a header row, one row per
 * reading set, an outer box and a divider, then the tolerance and a verdict. Any failing reading
 * clears the inherited m_InTolerance flag, and the verdict line is chosen from that flag once
 * every row is drawn.
 */
using System;
using System.IO;
using System.Windows.Media;

namespace DRADELIX.Certificate.Generator.Engine.Writer.CurveX
{
    class CurveXCertificateWriter : CertificateWriter
    {
        /// <summary>
        /// The same run object handed to the base, kept with its wider interface for the probe
        /// count, tolerance and reading sets.
        /// </summary>
        private readonly IStandardCalibrationDataRun m_Run;

        /// <summary>
        /// Probe column i starts at ColumnTwo + i * 80, so the third probe (i = 2) starts at
        /// ColumnTwo + 160.
        /// </summary>
        private const int ProbeColumnWidth = 80;

        internal CurveXCertificateWriter(IStandardCalibrationDataRun run, ApplicationOptions options, TextWriter output)
            : base(run, options, output)
        {
            m_Run = run;
        }

        protected override string LoggerName
        {
            get { return m_Run.LoggerName; }
        }

        /// <summary>
        /// One row per reading set below the details box: the set value, then each probe's
        /// reading; a reading outside the tolerance, or an error code, fails the certificate.
        /// </summary>
        protected override void ResultsTables()
        {
            var temperature = new Temperature(m_Run.TemperatureUnits);
            int line = 28;
            Doc.BoldText(LeftHand, Line(line++), 300, "Calibration Results");
            // Remembered so that the box and divider drawn after the rows span from the header
            // down to the last row.
            int top = Line(line);
            Doc.CenterText(true, LeftHand, ColumnTwo - LeftHand, Line(line), "Set Value");
            for (int probe = 0; probe < m_Run.NumberOfProbes; probe++)
            {
                // FirstProbeId is nullable: with 1 and three probes the labels read Probe 1, 2, 3,
                // while null makes the sum null and the label plain "Probe ".
                Doc.CenterText(true, ColumnTwo + probe * ProbeColumnWidth, ProbeColumnWidth, Line(line), $"Probe {m_Run.FirstProbeId + probe}");
            }
            line++;

            foreach (var set in m_Run.SetOfCalibrationReadings)
            {
                Doc.HorizLine(LeftHand, Line(line));
                Doc.CenterText(false, LeftHand, ColumnTwo - LeftHand, Line(line), temperature.GetTemperatureFormatted(set.NominatedValue));
                for (int probe = 0; probe < set.Readings.Count; probe++)
                {
                    var reading = temperature.GetTemperatureFormatted(set.Readings[probe]);
                    // A leading '*' marks a logger error code. A null tolerance makes the
                    // comparison false, so then only error codes fail. With set value 20.0,
                    // reading 20.6 and tolerance 0.5, the deviation of 0.6 fails and the reading
                    // turns red.
                    bool failed = reading.StartsWith("*") || Math.Abs(set.Readings[probe] - set.NominatedValue) > m_Run.CalibrationTolerance;
                    if (failed)
                    {
                        // Nothing here sets the flag back, so one failing reading in any set makes
                        // the final result negative.
                        m_InTolerance = false;
                    }
                    Doc.RightAlignText(ColumnTwo + probe * ProbeColumnWidth, Line(line), ProbeColumnWidth - 10, reading, failed ? Colors.Red : Colors.Black);
                }
                line++;
            }
            Doc.Box(Colors.Transparent, LeftHand, top, PageWidth, Line(line) - top);
            Doc.VertLine(ColumnTwo, top, Line(line));

            line++;
            // A null tolerance is printed as 0. TemperatureDifference scales a span without an
            // offset, so a tolerance of 10 shows as 18 in Fahrenheit.
            var tolerance = new TemperatureDifference(m_Run.CalibrationTolerance.GetValueOrDefault(), m_Run.TemperatureUnits);
            Doc.NormalText(LeftHand, Line(line++), 500, $"Tolerance: ±{tolerance}");
            Doc.BoldText(LeftHand, Line(line), 500, m_InTolerance
                ? "Result: all readings are within the tolerance"
                : "Result: not all readings are within the tolerance");
        }
    }
}
