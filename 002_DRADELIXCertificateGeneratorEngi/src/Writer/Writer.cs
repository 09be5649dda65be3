/*
 * Lays out a one-page calibration certificate as an XPS document through SimpleXps.
 * ApplicationOptions supplies the image paths, the output folder and the company details for the
 * footer. The abstract CertificateWriter pulls logger and calibration values from an
 * ICalibrationDataRun. Create or CreateBlank opens a document in Doc, loads the embedded font,
 * draws the header and footer, then the body, and closes the document. Doc is only set during
 * those calls, so every drawing helper must run inside them. Body positions come from Line, which
 * turns a line number into page units below TopMargin, while the footer uses its own fixed bottom
 * offset.
 */
using System.IO;
using System.Windows;
using System.Windows.Media;
using DRADELIX.Certificate.Generator.Engine.XPS;

namespace DRADELIX.Certificate.Generator.Engine.Writer
{
    /// <summary>
    /// Stamp and logo paths resolve against the application's base directory, so both images must
    /// sit next to the executable; the signature path is used exactly as passed in.
    /// </summary>
    public class ApplicationOptions
    {
        private CompanyDetails _companyDetails;

        public string CalibrationCreditationStamp { get { return Path.Combine(LocalPath, "CalibrationStamp.png"); } }

        public string CompanyLogo { get { return Path.Combine(LocalPath, "QuaveRoLogo.png"); } }

        public string CalibrationSignature { get; }

        /// <summary>
        /// Output root is the user's temp folder; the CertificateWriter constructor adds a
        /// Certificates subfolder beneath it.
        /// </summary>
        public string CalibrationFolder
        {
            get { return Path.GetTempPath(); }
        }

        public ApplicationOptions(string signatureFile, CompanyDetails companyDetails)
        {
            CalibrationSignature = signatureFile;
            _companyDetails = companyDetails;
        }

        public CompanyDetails CompanyDetails
        {
            get
            {
                return _companyDetails;
            }
        }

        private string LocalPath
        {
            get
            {
                return System.AppDomain.CurrentDomain.BaseDirectory;
            }
        }
    }

    /// <summary>
    /// Subclasses supply LoggerName and may override ResultsTables; everything else on the page is
    /// drawn here in a fixed order.
    /// </summary>
    abstract class CertificateWriter
    {
        /// <summary>
        /// Starts true in the constructor; being protected, subclasses can change it.
        /// </summary>
        protected bool m_InTolerance;

        private string m_FileName;
        private readonly ICalibrationDataRun m_DataRun;

        private readonly TextWriter m_Output;

        protected const int LeftHand = 40;
        protected const int MaxWidth = 750;
        protected const int ColumnTwo = 160;
        protected const int ColumnThree = 260;
        protected const int ColumnFour = 320;
        protected abstract string LoggerName { get; }
        protected SimpleXps Doc { get; set; }
        protected ApplicationOptions ApplicationOptions { get; set; }

        protected int TopMargin = 120;

        private int m_LineHeight = 15;
        /// <summary>
        /// BottomOfPage and FooterLineHeight position the footer rows and the issuer block,
        /// independently of TopMargin.
        /// </summary>
        private int BottomOfPage = 940;
        private int FooterLineHeight = 15;

        internal CertificateWriter(ICalibrationDataRun run, ApplicationOptions options, TextWriter output)
        {
            m_InTolerance = true;
            m_Output = output;
            m_DataRun = run;
            ApplicationOptions = options;
            // With null options no folder is created and FileName stays null.
            if (options != null)
            {
                var calibrationFolderDirectory = Path.Combine(options.CalibrationFolder, "Certificates");
                if (!Directory.Exists(calibrationFolderDirectory))
                {
                    Directory.CreateDirectory(calibrationFolderDirectory);
                }

                if (run != null)
                {
                    // Name joins the run's full logger name with the calibration month name and
                    // four-digit year, as '<name>-<Month>.<yyyy>.xps', so runs of one logger in
                    // the same month map to the same path.
                    m_FileName = Path.Combine(calibrationFolderDirectory,
                        $"{run.FullDRADELIXLoggerName}-{run.DateTimeCalibrated:MMMM.yyyy}.xps");
                }
            }
        }

        /// <summary>
        /// If there is no file name, will get null
        /// </summary>
        public string FileName
        {
            get { return m_FileName; }
        }

        /// <summary>
        /// Reads through the run, so the run passed to the constructor must be non-null.
        /// </summary>
        public string LoggerSerialNumber
        {
            get { return m_DataRun.SerialNumber; }
        }

        /// <summary>
        /// FileMode.Create replaces any existing file of the same name.
        /// </summary>
        private void WriteResourceToFile(byte[] data, string fileName)
        {
            using (var input = new MemoryStream(data))
            {
                using (var output = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    input.CopyTo(output);
                }
            }
        }

        /// <summary>
        /// Just creates a blank certificate. For situation when there is a logger and no valid calibration certificate
        /// </summary>
        /// <param name="tgtFileName"></param>
        /// <returns></returns>
        public bool CreateBlank(string tgtFileName)
        {
            // The target replaces any name built in the constructor; SimpleXps gets a null folder
            // here, while Create passes CalibrationFolder.
            m_FileName = tgtFileName;
            bool result;
            using (Doc = new SimpleXps(null, m_Output))
            {
                // The embedded font is written to a randomly named temp .otf file, loaded into the
                // document, then deleted; if no file exists after writing, the document is built
                // without that font.
                var otfFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".otf");
                WriteResourceToFile(Properties.Resource.BasierSquare_Regular, otfFile);
                if (File.Exists(otfFile))
                {
                    Doc.LoadFont(new System.Uri(otfFile, System.UriKind.Absolute), "BasierSquare");
                    File.Delete(otfFile);
                }

                var extension = Path.GetExtension(m_FileName);
                var folder = Path.GetDirectoryName(m_FileName);

                // A 32-hex-digit GUID in 'N' format (no hyphens) goes between the name and the
                // extension, so 'cert.xps' becomes 'cert' + GUID + '.xps' and repeated calls
                // produce distinct files.
                m_FileName = Path.Combine(folder, Path.GetFileNameWithoutExtension(m_FileName) + System.Guid.NewGuid().ToString("N") + extension);

                // letter = 850 x 1100
                m_FileName = Doc.Create(m_FileName);
                DrawHeader();
                DrawFooter();

                // Page goes from 40 to 760

                Doc.SpecialText(20, LeftHand, Line(10), 400, "No valid calibration certificate has been found", TextAlignment.Left, Colors.Red);
                result = Doc.Close();
            }
            // Clearing Doc after the using block stops helpers from reaching a disposed document.
            Doc = null;
            return result;
        }

        /// <summary>
        /// Create the XPS document for the logger.
        /// </summary>
        public bool Create(bool recreate)
        {
            bool result;
            using (Doc = new SimpleXps(ApplicationOptions.CalibrationFolder, m_Output))
            {
                var otfFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".otf");
                WriteResourceToFile(Properties.Resource.BasierSquare_Regular, otfFile);
                if (File.Exists(otfFile))
                {
                    Doc.LoadFont(new System.Uri(otfFile, System.UriKind.Absolute), "BasierSquare");
                    File.Delete(otfFile);
                }

                // Without recreate, the name built in the constructor is used as is; with
                // recreate, a GUID is appended as in CreateBlank.
                if (recreate)
                {
                    var extension = Path.GetExtension(m_FileName);
                    var folder = Path.GetDirectoryName(m_FileName);

                    m_FileName = Path.Combine(folder, Path.GetFileNameWithoutExtension(m_FileName) + System.Guid.NewGuid().ToString("N") + extension);
                }
                m_FileName = Doc.Create(m_FileName);
                DrawHeader();
                DrawFooter();

                // Page goes from 40 to 760

                Doc.FlowText(LeftHand, Line(0), m_DataRun.QualityCalibrationParagraph);

                // Body order: quality paragraph from Line(0), details block from Line(7), subclass
                // tables, then the issuer block near the page bottom.
                CertificateDetails();

                ResultsTables();

                DrawIssuer();

                result = Doc.Close();
            }
            Doc = null;
            return result;
        }

        /// <summary>
        /// Hook for subclasses that runs after CertificateDetails and before DrawIssuer; the base
        /// draws nothing.
        /// </summary>
        protected virtual void ResultsTables()
        {
            
        }

        protected int PageWidth { get { return 710; } }

        #region Converters

        /// <summary>
        /// Calculate the vertical position of a line
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        protected int Line(double line)
        {
            // Example: Line(7.5) = (int)(7.5 × 15) + 120 = 112 + 120 = 232, and Line(0) = 120.
            return (int)(line * m_LineHeight) + TopMargin;
        }

        protected int LineHeight(int line)
        {
            // Height of a number of lines without the top margin, for example LineHeight(17) =
            // 255.
            return line * m_LineHeight;
        }

        #endregion

        private Color AccentColor { get { return Color.FromRgb(0xEC, 0x6B, 0x06); } }

        /// <summary>
        /// Logo goes at x = 710 - 136 = 574, y = 48; the accent triangle fills the top-left corner
        /// with corners (0,0), (164,0) and (0,100).
        /// </summary>
        private void DrawHeader()
        {
            int top = 48;
            Doc.DrawImage(ApplicationOptions.CompanyLogo, PageWidth - 136, top, 190);
            Doc.FillArea(new SolidColorBrush(AccentColor), new PointCollection
            {
                new Point(0,0),
                new Point(164,0),
                new Point(0,100)
            });
         }
        #region Footer

        /// <summary>
        /// Bundles the pens, the text colour and the writer, passed by ref through the static
        /// DrawFooterBox, which reaches the instance's Doc and Footer through writer.
        /// </summary>
        private struct FooterInfo
        {
            public Pen thinPen;
            public Color textColor;
            public CertificateWriter writer;
        }

        /// <summary>
        /// Draws a thin vertical separator 5 units right of left, spanning height downward from
        /// top, and returns the fixed advance of 10 (5 before plus 5 after); the caller adds it to
        /// its own position.
        /// </summary>
        private double DrawBar(Pen thinPen, double left, int top, int height)
        {

            left = left + 5;
            Doc.DrawLine(thinPen, new PointCollection {
                    new Point(left, top),
                    new Point(left, top + height)
                });
            left = left + 5;
            return 10;
        }

        private int LineBarHeight { get { return FooterLineHeight; } }

        private void DrawFooter()
        {
            var info = new FooterInfo();
            info.writer = this;

            var brush = new SolidColorBrush(AccentColor);
            var darkLinePen = new Pen(brush, 1.5);
            info.thinPen = new Pen(brush, 0.5);

            info.textColor = Color.FromRgb(0x24,0x3d,0x4c);

            // Row 0 holds the address lines, country and phone; row 1 (column + 1) holds fax,
            // email and web. Each box after a row's first gets a separator bar before it, and both
            // rows start at x = 40.
            int column = 0;
            double left = FooterColumnLeft(column);
            left = DrawFooterBox(ApplicationOptions.CompanyDetails.AddressLine1, left, column, false, ref info);
            left = DrawFooterBox(ApplicationOptions.CompanyDetails.AddressLine2, left, column, true, ref info);
            left = DrawFooterBox(ApplicationOptions.CompanyDetails.AddressLine3, left, column, true, ref info);
            left = DrawFooterBox(ApplicationOptions.CompanyDetails.Country, left, column, true, ref info);
            left = DrawFooterBox(ApplicationOptions.CompanyDetails.PhoneNumber, left, column, true, ref info);

            double left2 = FooterColumnLeft(column);

            left2 = DrawFooterBox(ApplicationOptions.CompanyDetails.FaxNumber, left2, column + 1, false, ref info);
            left2 = DrawFooterBox(ApplicationOptions.CompanyDetails.Email, left2, column + 1, true, ref info);
            left2 = DrawFooterBox(ApplicationOptions.CompanyDetails.Web, left2, column + 1, true, ref info);

            // Line1 and Line2 sit below the rows: Footer(2.5) = (int)37.5 + 980 = 1017 and
            // Footer(3.2) = 48 + 980 = 1028.
            Doc.SpecialText(8, FooterColumnLeft(0), Footer(column + 2.5, ref info), 600, ApplicationOptions.CompanyDetails.Line1, TextAlignment.Left, info.textColor);
            Doc.SpecialText(8, FooterColumnLeft(0), Footer(column + 3.2, ref info), 600, ApplicationOptions.CompanyDetails.Line2, TextAlignment.Left, info.textColor);

            // Polyline across the page at y = 940 + 30 = 970. It runs from x = 0 to 660, down to
            // (660, 1010), back up to (690, 970), then on to x = 910, leaving a notch.
            PointCollection points = new PointCollection();
            var right = PageWidth - 50;
            var bottom = BottomOfPage + 30;
            points.Add(new Point(0, bottom));
            points.Add(new Point(right, bottom));
            points.Add(new Point(right, bottom + LeftHand));
            points.Add(new Point(right + LeftHand - 10, bottom));
            points.Add(new Point(PageWidth + 200, bottom));
            Doc.DrawLine(darkLinePen, points);
        }

        internal static int FooterColumnWidth(int column)
        {
            // Same width, 200, for every column.
            return 200;
        }

        internal static int FooterColumnLeft(int column)
        {
            // Returns LeftHand (40) for every column, so both footer rows align on the left
            // margin.
            return LeftHand;
        }

        private int Footer(double lineNumber, ref FooterInfo info)
        {
            // Footer row y is lineNumber × 15 + 940 + 40, so row 0 is at 980 and row 1 at 995;
            // info is not read.
            return (int)(lineNumber * FooterLineHeight) + BottomOfPage + LeftHand;
        }

        private static double DrawFooterBox(string section, double leftPosition, int lineOffset, bool drawBar, ref FooterInfo info)
        {
            // A null or empty section draws nothing and returns leftPosition unchanged, so the
            // next box takes its place. Otherwise the optional bar and the text each advance the
            // position, the text by the value SpecialText returns, and the result feeds the next
            // call.
            if (!string.IsNullOrEmpty(section))
            {
                if (drawBar)
                {
                    leftPosition += info.writer.DrawBar(info.thinPen, leftPosition, info.writer.Footer(lineOffset, ref info), info.writer.LineBarHeight);
                }

                leftPosition += info.writer.Doc.SpecialText(12, (int)leftPosition, info.writer.Footer(lineOffset, ref info), FooterColumnWidth(0), section, TextAlignment.Left, info.textColor);

            }

            return leftPosition;
        }

        #endregion

        private void DrawIssuer()
        {
            // With bottom = 917 and stampLeft = 660, the stamp goes at (660, 867), the signature
            // at (650, 897), the creation date at (685, 922) and the issuer name at (40, 937).
            var bottom = BottomOfPage - 23;
            var stampLeft = PageWidth - 50;
            Doc.DrawImage(ApplicationOptions.CalibrationCreditationStamp, stampLeft, bottom - 50, 100);
            Doc.DrawImage(ApplicationOptions.CalibrationSignature, stampLeft - 10, bottom - 20, 0);
            Doc.SmallText(stampLeft + 25, bottom + 5, 100, m_DataRun.DateTimeCreated.ToShortDateString(), TextAlignment.Left, new Color());

            Doc.NormalText(LeftHand, bottom + 20, 200, $"Issued by: {m_DataRun.CalibrationUser}");
        }

        private void CertificateDetails()
        {
            // Grey title band at Line(7) = 225, 30 high, then an outline box from Line(9) = 255,
            // 255 high, ending at 510. Labels sit at x = 50 and values at x = 170, offset by half
            // a line so the two columns interleave.
            Doc.Box(Color.FromRgb(0xF5, 0xF5, 0xF5), LeftHand, Line(7), PageWidth, LineHeight(2));
            Doc.Box(Colors.Transparent, LeftHand, Line(9), PageWidth, LineHeight(17));
            Doc.CenterText(LeftHand, Line(7.5), $"CALIBRATION CERTIFICATE No.: {LoggerSerialNumber}");
            Doc.BoldText(50, Line(10), 150, "Instrument");
            Doc.BoldText(50, Line(11), 150, "Information");
            Doc.NormalText(170, Line(9.5), 500, "Manufacturer:DRADELIX");
            Doc.NormalText(170, Line(10.5), 500, $"Name:{LoggerName}");
            Doc.NormalText(170, Line(11.5), 500, $"Serial Number:{LoggerSerialNumber}");
            Doc.NormalText(170, Line(12.5), 500, $"Complies With:{m_DataRun.ISOCompliesRules}");

            Doc.HorizLine(LeftHand, Line(14));

            Doc.BoldText(50, Line(15), 150, "Calibration");

            Doc.BoldText(50, Line(16), 150, "Equipment");
            Doc.NormalText(170, Line(14.5), 500, $"Name:{m_DataRun.CalibrationEquipmentName}");
            Doc.NormalText(170, Line(15.5), 500, $"Serial number: {m_DataRun.CalibrationEquipmentSerialNumbers}\nTraceable through: {m_DataRun.CalibrationEquipmentTraceability}");
            // From here positions are counted: separator at Line(19), labels at Line(20) and
            // Line(21), values at span + .5 to + 2.5. Then line becomes 23 for the next separator,
            // with the traceability labels at Line(23.5) and Line(24.5).
            int line = 19;
            int span = line;
            Doc.HorizLine(LeftHand, Line(line++));

            Doc.BoldText(50, Line(line++), 150, "Environmental");

            Doc.BoldText(50, Line(line++), 150, "Conditions");

            var temperature = new Temperature(m_DataRun.Temperature, m_DataRun.TemperatureUnits);
            Doc.NormalText(170, Line(span + .5), 500, $"Temperature: {temperature}");
            Doc.NormalText(170, Line(span + 1.5), 500, $"Humidity: {m_DataRun.Humidity} %rH");
            Doc.NormalText(170, Line(span + 2.5), 500, $"Pressure: {m_DataRun.Pressure} mbar");

            line++;
            span = line;

            Doc.HorizLine(LeftHand, Line(line++));

            Doc.BoldText(50, Line(span + 0.5), 150, "Traceable");

            Doc.BoldText(50, Line(span + 1.5), 150, "Information");
            Doc.NormalText(170, Line(span + .5), 500, "The accuracy of the calibration equipment used is traceable through National and / or International Standards");
            // Column divider at x = 160 runs from Line(9) = 255 to Line(24 + 2) = 510, matching
            // the bottom of the outline box; adding rows needs both heights changed together.
            Doc.VertLine(ColumnTwo, Line(9), Line(line + 2));
        }
    }
}
