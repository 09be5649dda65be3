/*
 * Draws a single-page XPS document. Create opens a package at the given path and a drawing context
 * on one DrawingVisual. The text, line, box and image methods all draw into that context, and
 * Close ends the context, writes the visual into the document and closes the package. Calls must
 * come in that order, because every drawing method uses m_Context, which exists only between
 * Create and Close. Positions are in device-independent units, and most text methods return the
 * drawn width so callers can place what follows.
 */
using DRADELIX.Certificate.Generator.Engine.Utilities;

using System;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Collections.Generic;

namespace DRADELIX.Certificate.Generator.Engine.XPS
{
    public class SimpleXps : IDisposable
    {

        private readonly string m_TempFileLocation;
        private readonly TextWriter m_Output;
        private XpsDocumentWriter m_Writer;
        private Package m_Package;
        private string m_FileName;
        private DrawingVisual m_Visual;
        private DrawingContext m_Context;
        private Pen m_BlackPen;
        /// <summary>
        /// Sets the wrap width for FlowText and the first CenterText overload. HorizLine also ends
        /// at 40 + 710 = 750.
        /// </summary>
        private readonly int m_MaxWidth = 710;
        /// <summary>
        /// Sets the pixels per DIP passed to every FormattedText; it is fixed at 1.0.
        /// </summary>
        private double _pixelPerDip = 1.0d;

        public SimpleXps(string tempFileLocation, TextWriter output)
        {
            m_TempFileLocation = tempFileLocation;
            m_Output = output;
        }

        public void Dispose()
        {
            Close(null);
        }

        /// <summary>
        /// The context must be closed before writing so that the visual holds all the drawing. Both
        /// fields are then cleared, so a second Close, or Dispose after Close, does nothing and
        /// still returns true.
        /// </summary>
        public bool Close(string friendlyNameToSign = null)
        {
            if (m_Context != null)
            {
                m_Context.Close();
                m_Writer.Write(m_Visual);
                m_Context = null;
            }
            if (m_Package != null)
            {
                m_Package.Close();
                ((IDisposable)m_Package).Dispose();
                m_Package = null;
            }

            return true;

        }

        /// <summary>
        /// If the file exists and cannot be deleted, a 32-digit hex GUID is appended to the base
        /// name in the same folder, so "cert.xps" becomes "cert", then the GUID, then ".xps".
        /// Callers must use the returned name, not the one they passed.
        /// </summary>
        public string Create(string fileName)
        {
            if (File.Exists(fileName))
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (Exception)
                {
                    var ext = Path.GetExtension(fileName);
                    var dir = Path.GetDirectoryName(fileName);
                    var tgt = Path.GetFileNameWithoutExtension(fileName) + Guid.NewGuid().ToString("N") + ext;
                    fileName = Path.Combine(dir, tgt);
                }
            }
            m_FileName = fileName;
            // FileMode.Create creates the file or truncates an existing one for the new package.
            m_Package = Package.Open(m_FileName, FileMode.Create);
            m_Writer = XpsDocument.CreateXpsDocumentWriter(new XpsDocument(m_Package));
            m_Visual = new DrawingVisual();
            m_Context = m_Visual.RenderOpen();

            return fileName;
        }

        /// <summary>
        /// Draws 12-point black Arial at (x, y), wrapping at m_MaxWidth.
        /// </summary>
        public void FlowText(double x, double y, string text)
        {
            var myMedFont = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Arial"), 12, new SolidColorBrush(Colors.Black), _pixelPerDip) { MaxTextWidth = m_MaxWidth };
            m_Context.DrawText(myMedFont, new Point(x, y));
        }

        /// <summary>
        /// Created once and shared by Box, HorizLine and VertLine; it is black and 0.5 units wide.
        /// </summary>
        private Pen BlackPen
        {
            get
            {
                if (m_BlackPen == null)
                {
                    m_BlackPen = new Pen(new SolidColorBrush(Colors.Black), 0.5);
                }
                return m_BlackPen;
            }
        }

        /// <summary>
        /// The top argument becomes the rectangle's x and left becomes its y. Load errors and
        /// missing files are written to the output writer instead of being thrown.
        /// </summary>
        public void DrawImage(string fileName, int top, int left, int width)
        {
            if (File.Exists(fileName))
            {
                try
                {
                    var imageSource = new BitmapImage(new Uri(fileName));
                    // A positive width scales the height to keep the aspect ratio: a 400 by 100
                    // image drawn at width 200 is 50 high. Otherwise the image's own size is used.
                    if (width > 0)
                    {
                        m_Context.DrawImage(imageSource, new Rect(top, left, width, width * imageSource.Height / imageSource.Width));
                    }
                    else
                    {
                        m_Context.DrawImage(imageSource, new Rect(top, left, imageSource.Width, imageSource.Height));
                    }
                }
                catch (Exception ex)
                {
                    m_Output.WriteLine($"Missing Image File '{fileName}' {ex.Message}");
                }
            }
            else
                m_Output.WriteLine("Missing Image File '{0}'", fileName);
        }

        /// <summary>
        /// Fills the triangle through the first three points with no outline. It needs at least
        /// three points, and any further points are ignored.
        /// </summary>
        internal void FillArea(SolidColorBrush brush, PointCollection pointCollection)
        {
            List<PathSegment> myPathSegmentCollection = new List<PathSegment>();
            myPathSegmentCollection.Add(new LineSegment(pointCollection[1], true));
            myPathSegmentCollection.Add(new LineSegment(pointCollection[2], true));
            PathFigure myPathFigure = new PathFigure(pointCollection[0], myPathSegmentCollection, true);

            PathGeometry myPathGeometry = new PathGeometry(new List<PathFigure> { myPathFigure });
            m_Context.DrawGeometry(brush, null, myPathGeometry);

        }

        /// <summary>
        /// Joins consecutive points as a polyline, so four points give three segments and fewer
        /// than two points draw nothing.
        /// </summary>
        internal void DrawLine(Pen pen, PointCollection points)
        {
            for (int i = 0; i < points.Count - 1; i++)
            {
                m_Context.DrawLine(pen, points[i], points[i + 1]);
            }
        }

        /// <summary>
        /// Colors.Transparent draws the outline only. Any other color fills the rectangle, and both
        /// cases get the black 0.5 outline.
        /// </summary>
        public void Box(Color color, int left, int top, int width, int height)
        {
            if (color != Colors.Transparent)
            {
                m_Context.DrawRectangle(new SolidColorBrush(color), BlackPen, new Rect(left, top, width, height));
            }
            else
            {
                m_Context.DrawRectangle(null, BlackPen, new Rect(left, top, width, height));
            }
        }

        /// <summary>
        /// Draws 14-point bold text centered in a 710-wide box that starts at left, so the text's
        /// center is at left + 355.
        /// </summary>
        public void CenterText(int left, int top, string text)
        {
            var myMedFont = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Arial"), 14, new SolidColorBrush(Colors.Black), _pixelPerDip)
            { MaxTextWidth = m_MaxWidth };
            myMedFont.SetFontWeight(FontWeights.Bold, 0, text.Length);
            myMedFont.TextAlignment = TextAlignment.Center;
            m_Context.DrawText(myMedFont, new Point(left, top));

        }

        /// <summary>
        /// Always runs from left to x = 750.
        /// </summary>
        public void HorizLine(int left,int top)
        {
            m_Context.DrawLine(BlackPen, new Point(left, top), new Point(40 + m_MaxWidth, top));
        }

        /// <summary>
        /// A null pen falls back to the shared black pen.
        /// </summary>
        public void VertLine(int left, int top, int bottom, Pen lineColor = null)
        {
            m_Context.DrawLine(lineColor ?? BlackPen, new Point(left, top), new Point(left, bottom));
        }

        /// <summary>
        /// Returns FormattedText.Width, the width of the widest line after wrapping at width.
        /// Callers can add it to left to place the text that follows.
        /// </summary>
        public double BoldText(int left, int top, int width, string text)
        {
            var myMedFont = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Arial"), 12, new SolidColorBrush(Colors.Black), _pixelPerDip);
            myMedFont.SetFontWeight(FontWeights.Bold, 0, text.Length);
            myMedFont.TextAlignment = TextAlignment.Left;
            myMedFont.MaxTextWidth = width;
            m_Context.DrawText(myMedFont, new Point(left, top));
            return myMedFont.Width;
        }

        /// <summary>
        /// Works like BoldText but uses normal weight.
        /// </summary>
        public double NormalText(int left, int top, int width, string text)
        {
            var myMedFont = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Arial"), 12, new SolidColorBrush(Colors.Black), _pixelPerDip);
            myMedFont.TextAlignment = TextAlignment.Left;
            myMedFont.MaxTextWidth = width;
            m_Context.DrawText(myMedFont, new Point(left, top));
            return myMedFont.Width;
        }

        private Typeface _myTypeface;
        private FontFamily _myFontFamily;

        /// <summary>
        /// Sets the typeface that only SpecialText uses, so it must run before SpecialText. It
        /// requests thin weight and ultra-condensed stretch from the named family at the given
        /// location.
        /// </summary>
        public void LoadFont(Uri fileName, string familyName)
        {
            _myFontFamily = new FontFamily(fileName, familyName);
            _myTypeface = new Typeface(
                _myFontFamily,
                System.Windows.FontStyles.Normal,
                System.Windows.FontWeights.Thin,
                System.Windows.FontStretches.UltraCondensed);
        }

        /// <summary>
        /// This NormalText overload draws in textColor instead of black.
        /// </summary>
        public double NormalText(int left, int top, int width, string text, Color textColor)
        {
            var myMedFont = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Arial"), 12, new SolidColorBrush(textColor), _pixelPerDip)
                {
                    TextAlignment = TextAlignment.Left,
                    MaxTextWidth = width
                };
            m_Context.DrawText(myMedFont, new Point(left, top));
            return myMedFont.Width;
        }

        /// <summary>
        /// Right-aligns the text so it ends at left + width; the color defaults to black.
        /// </summary>
        public void RightAlignText(int left, int top, int width, string text)
        {
            RightAlignText(left, top, width, text, Colors.Black);
        }

        public void RightAlignText(int left, int top, int width, string text, Color color)
        {
            var myMedFont = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Arial"), 12, new SolidColorBrush(color), _pixelPerDip);
            myMedFont.TextAlignment = TextAlignment.Right;
            myMedFont.MaxTextWidth = width;
            m_Context.DrawText(myMedFont, new Point(left, top));
        }

        /// <summary>
        /// Draws 10-point Arial. default(Color) means no color was given and becomes black, so
        /// fully transparent black cannot be requested.
        /// </summary>
        public double SmallText(int left, int top, int width, string text, TextAlignment alignment = TextAlignment.Left,
            Color textColor = default (Color))
        {
            if (textColor == default(Color))
                textColor = Colors.Black;
            var child = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Arial"), 10, new SolidColorBrush(textColor), _pixelPerDip);
            child.TextAlignment = alignment;
            child.MaxTextWidth = width;
            m_Context.DrawText(child, new Point(left, top));
            return child.Width;
        }

        /// <summary>
        /// Works like SmallText but uses the LoadFont typeface and a caller-chosen size.
        /// </summary>
        public double SpecialText(int fontSize, int left, int top, int width, string text, TextAlignment alignment = TextAlignment.Left,
            Color textColor = default(Color))
        {
            if (textColor == default(Color))
                textColor = Colors.Black;
            var child = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                _myTypeface, fontSize, new SolidColorBrush(textColor), _pixelPerDip);
            child.TextAlignment = alignment;
            child.MaxTextWidth = width;
            m_Context.DrawText(child, new Point(left, top));
            return child.Width;
        }

        /// <summary>
        /// Unlike the other CenterText overload, this one centers within colWidth starting at left:
        /// left 100 with colWidth 80 centers on x = 140. It draws 12-point text with optional bold,
        /// and top comes after colWidth.
        /// </summary>
        public double CenterText(bool isBold,int left,int colWidth, int top, string text)
        {
            var myMedFont = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Arial"), 12, new SolidColorBrush(Colors.Black), _pixelPerDip);
        
            myMedFont.MaxTextWidth = colWidth;
            if (isBold)
            {
                myMedFont.SetFontWeight(FontWeights.Bold, 0, text.Length);
            }
            myMedFont.TextAlignment = TextAlignment.Center;
            m_Context.DrawText(myMedFont, new Point(left, top));
            return myMedFont.Width;
        }
    }
}
