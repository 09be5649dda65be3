/*
 * Loads a calibration record from a text file of "[key]=value" lines into a set of section objects
 * and renders it as a certificate. LoadFromFile reads the lines, and a Decoder checks them against
 * a stored check value. PopulateClass then fills each section from the keys that carry its section
 * prefix, and the sample table is built from indexed probe keys. Generate passes the filled
 * certificate to a CurveX writer and copies that writer's output file to the requested path, while
 * GenerateBlank does the same with a blank writer. A file must be loaded before Generate for the
 * certificate to carry any data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DRADELIX.Certificate.Generator.Engine.Writer;
using DRADELIX.Certificate.Generator.Engine.Writer.CurveX;
using DRADELIX.Certificate.Generator.Engine.Writers.CurveX;

namespace DRADELIX.Certificate.Generator.Engine
{
    public class CalibrationCertificate
    {
        internal Ambient Ambient { get; }

        internal Logger Logger { get; }

        internal QualitySystem QualitySystem { get; }

        internal TemperatureSettings TemperatureSettings { get; }

        internal CalibrationInstrument CalibrationInstrument { get; }

        internal CalibrationUser CalibrationUser { get; }

        internal List<SampleTemperature> SampleTemperatures { get; }

        internal CalibrationProduct CalibrationProduct { get; }

        internal CompanyDetails CompanyDetails { get; }

        public string SignatureFile { get; }

        public int NumberProbes { get; set; }

        public int NumberSamples { get; set; }

        public string Certificate { get; set; }

        public DateTime Date { get; set; }

        public bool InTolerance { get; set; }



        /// <summary>
        /// Holds the raw pairs from the loaded file, keyed without their brackets and compared
        /// case-insensitively, so "[Ambient.Humidity]" and "[ambient.humidity]" are the same key.
        /// Entries are never cleared, so each instance should load only one file.
        /// </summary>
        private Dictionary<string, string> _basicFile = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);


        public CalibrationCertificate(string signatureFile)
        {
            SignatureFile = signatureFile;
            Ambient = new Ambient();
            Logger = new Logger();
            TemperatureSettings = new TemperatureSettings();
            CalibrationInstrument = new CalibrationInstrument();
            CalibrationUser = new CalibrationUser();
            CalibrationProduct = new CalibrationProduct();
            SampleTemperatures = new List<SampleTemperature>();
            CompanyDetails = new CompanyDetails();
            QualitySystem = new QualitySystem();
        }

        /// <summary>
        /// A missing file returns false and leaves all state unchanged.
        /// </summary>
        public bool LoadFromFile(string fileName)
        {
            if (File.Exists(fileName))
                return _LoadExistingFile(fileName);
            return false;
        }

        /// <summary>
        /// The target name goes to the writer through CurveXDataRun, and afterwards the writer's
        /// own FileName is copied over tgtFileName, replacing any existing file. When Create
        /// returns false, nothing is copied and no error is raised.
        /// </summary>
        public void Generate(string tgtFileName)
        {
            var applicationOptions = new ApplicationOptions(SignatureFile, CompanyDetails);
            var curveXCertificateWriter = new CurveXCertificateWriter(new CurveXDataRun(this) { FileName = tgtFileName }, applicationOptions, Console.Out);
            if (curveXCertificateWriter.Create(true))
            {
                File.Copy(curveXCertificateWriter.FileName, tgtFileName, true);
                return;
            }
        }
        /// <summary>
        /// Uses the same copy step as Generate, but the writer receives only the signature and
        /// company details, with no certificate data.
        /// </summary>
        public void GenerateBlank(string tgtFileName)
        {
            var applicationOptions = new ApplicationOptions(SignatureFile, CompanyDetails);
            var blankCertificateWriter = new BlankCertificateWriter( applicationOptions, Console.Out);
            if (blankCertificateWriter.CreateBlank(tgtFileName))
            {
                File.Copy(blankCertificateWriter.FileName, tgtFileName, true);
                return;
            }
        }

        private bool _LoadExistingFile(string fileName)
        {
            // Lines that do not contain exactly one '=' are skipped, so a line whose value
            // contains '=' is ignored.
            string[] lines = File.ReadAllLines(fileName);
            if (lines == null || lines.Length == 0)
                return false;
            foreach (var line in lines)
            {
                var result = line.Split('=');
                if (result.Length == 2)
                {
                    try
                    {
                        // A key without brackets or a duplicate key throws here. The whole load
                        // then returns false, and the entries added before it stay in _basicFile.
                        _basicFile.Add(DecodeKey(result[0]), result[1]);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }
            // The Decoder keeps the data only if a check value matches. Each prefix below must
            // match a key prefix in the file: for example, "Temperature.Tolerance" fills
            // TemperatureSettings.Tolerance.
            var decoder = new Decoder(_basicFile);
            decoder.PopulateClass("Ambient", Ambient);
            decoder.PopulateClass("Logger", Logger);
            decoder.PopulateClass("Temperature", TemperatureSettings);
            decoder.PopulateClass("CalibrationInstrument", CalibrationInstrument);
            decoder.PopulateClass("User", CalibrationUser);
            decoder.PopulateClass("Product", CalibrationProduct);
            decoder.PopulateClass("Quality", QualitySystem);
            decoder.PopulateClass("CompanyDetails", CompanyDetails);
            // The empty prefix fills this object's own public properties, including NumberSamples
            // and NumberProbes, which must be set before the loop below reads them.
            decoder.PopulateClass("", this);
            // Example: with NumberSamples = 2 and NumberProbes = 3, sample 1 reads P1.S1.SetValue,
            // then P1.S1.LoggerValue, P2.S1.LoggerValue and P3.S1.LoggerValue. Absent keys give
            // 0.0, and the set value is always taken from probe 1.
            for (int loop = 1; loop <= NumberSamples; loop++)
            {
                var sampleTemp = new SampleTemperature(loop);
                sampleTemp.SetValue = decoder.GetValue<double>($"P1.S{loop}.SetValue");
                for (int i = 1; i <= NumberProbes; i++)
                    sampleTemp.ProbeValues.Add(decoder.GetValue<double>($"P{i}.S{loop}.LoggerValue"));
                SampleTemperatures.Add(sampleTemp);
            }
            return true;
        }

        /// <summary>
        /// Strips the surrounding brackets, so "[Logger.Type]" becomes "Logger.Type" and "[]"
        /// becomes an empty key. Any other form throws, which _LoadExistingFile turns into a false
        /// result.
        /// </summary>
        private string DecodeKey(string value)
        {
            if (value.StartsWith("[") && value.EndsWith("]"))
            {
                return value.Substring(1, value.Length - 2);
            }
            throw new Exception($"Cannot decode {value}");
        }


    }
    /// <summary>
    /// Holds one row of the sample table: the set value and each probe's logged reading, in probe
    /// order.
    /// </summary>
    class SampleTemperature
    {
        int _id;

        public SampleTemperature(int id)
        {
            _id = id;
            ProbeValues = new List<double>();
        }

        public double SetValue { get; set; }

        public IList<double> ProbeValues { get; }
    }
}
