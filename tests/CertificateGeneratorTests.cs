/*
 * Tests the certificate engine. Data files are written to a per-test temp file, loaded through
 * CalibrationCertificate and read back via CurveXDataRun. Other tests check the generator's exit
 * code for a wrong argument count, Fahrenheit conversion and the error codes that the Temperature
 * formatting uses in place of readings.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using DRADELIX.Certificate.Generator.Engine;
using DRADELIX.Certificate.Generator.Engine.Writers.CurveX;
using Xunit;

namespace DRADELIX.Tests
{
    public class CertificateGeneratorTests : IDisposable
    {
        // Sorted and joined, the values read "123456789", whose CRC-32 is 3421780262.
        private static readonly string[] s_Values =
        {
            "[NumberSamples]=1",
            "[NumberProbes]=2",
            "[P1.S1.SetValue]=3",
            "[P1.S1.LoggerValue]=4",
            "[P2.S1.LoggerValue]=5",
            "[Product.Version]=6789"
        };

        /// <summary>
        /// xUnit makes a new instance for each test, and GetTempFileName creates an empty file, so
        /// every test starts with its own existing empty file, which Dispose deletes.
        /// </summary>
        private readonly string m_DataFile = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(m_DataFile);
        }

        private bool Load(params string[] lines)
        {
            File.WriteAllLines(m_DataFile, lines);
            return new CalibrationCertificate("signature.png").LoadFromFile(m_DataFile);
        }

        [Fact]
        public void ValidDataFileLoadsEverySampleAndProbeIntoTheRun()
        {
            File.WriteAllLines(m_DataFile, s_Values.Concat(new[] { "[~CHK2]=3421780262" }));
            var certificate = new CalibrationCertificate("signature.png");

            Assert.True(certificate.LoadFromFile(m_DataFile));

            // The run reads the loaded certificate: two probes, and one sample whose set value is
            // 3 with logger values 4 and 5.
            var run = new CurveXDataRun(certificate);
            Assert.Equal(2, run.NumberOfProbes);
            Assert.Equal("6789", run.CalibrationProductVersion);
            var set = Assert.Single(run.SetOfCalibrationReadings);
            Assert.Equal(3.0, set.NominatedValue);
            Assert.Equal(new[] { 4.0, 5.0 }, set.Readings);
        }

        [Fact]
        public void InvalidDataFilesAreNotLoaded()
        {
            // A missing file, an empty file and an unbracketed line return false. A check value
            // one above the correct one throws instead.
            Assert.False(new CalibrationCertificate("signature.png").LoadFromFile(m_DataFile + ".missing"));
            Assert.False(Load());
            Assert.False(Load("NumberProbes=2"));
            Assert.ThrowsAny<Exception>(() => Load(s_Values.Concat(new[] { "[~CHK2]=3421780263" }).ToArray()));
        }

        [Fact]
        public void WrongArgumentCountExitsWithTwo()
        {
            // The generator's Main is found by reflection; a single argument is expected to give
            // exit code 2.
            var main = Assembly.Load("DRADELIX.Certificate.Generator").EntryPoint;

            Assert.Equal(2, main.Invoke(null, new object[] { new[] { "signature.png" } }));
        }

        [Fact]
        public void TemperaturesConvertToFahrenheit()
        {
            // Fahrenheit is C × 9 / 5 + 32, so 100 gives 212. A difference is only scaled, so 10
            // gives 18.
            Assert.Equal(212.0, new Temperature(100.0, TemperatureUnits.DegreesF).Value);
            Assert.Equal(18.0, new TemperatureDifference(10.0, TemperatureUnits.DegreesF).Value);
            Assert.Equal("212.0°F", new Temperature(TemperatureUnits.DegreesF).GetTemperatureFormatted(100.0));
        }

        [Fact]
        public void LoggerErrorCodesAreShownInsteadOfTemperatures()
        {
            var temperature = new Temperature(TemperatureUnits.DegreesC);

            // The writer counts these starred codes as failed readings; -300.4 and -300.0 give
            // different codes.
            Assert.Equal("*ERR", temperature.GetTemperatureFormatted(-1005.0));
            Assert.Equal("*LO", temperature.GetTemperatureFormatted(-1001.0));
            Assert.Equal("*CJ", temperature.GetTemperatureFormatted(-300.4));
            Assert.Equal("*OC", temperature.GetTemperatureFormatted(-300.0));
        }
    }
}
