using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Xml;
using System.Printing;

namespace DRADELIX.Certificate.Generator.Engine.XPS
{
    /// <summary>
    /// Writes a single fixed document sequence holding one fixed document; create, then pages, then
    /// Dispose, which commits the writers before the package is closed.
    /// </summary>
    public class XPSDocument : IDisposable
    {
        // Member variables
        bool m_AttachPrintTicket;   // Attach a default print ticket to output XPS

        // XPS document
        private Package m_package;
        private XpsDocument m_xpsDocument;
        private IXpsFixedDocumentSequenceWriter m_documentSequenceWriter;
        private IXpsFixedDocumentWriter m_fixedDocumentWriter;
        private IXpsFixedPageWriter m_fixedPageWriter;
        private Dictionary<string, List<XpsResource>> m_resources; // Resources by resource type

        // public interface

        /// <summary>
        /// Create a new XPS document at the specified path.
        /// </summary>
        /// <param name="fileName"></param>
        public void Create(string fileName)
        {
            // Delete existing file
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            // Create new package and writer
            m_package = Package.Open(fileName);
            // The XpsDocument wraps the package, so it must be closed before the package is
            // disposed in Dispose.
            m_xpsDocument = new XpsDocument(m_package);

            // Start generating doc
            Start();
        }

        /// <summary>
        /// Closes the XPS document and writes it to disk.
        /// </summary>
        public void Dispose()
        {
            // Make sure pages are all closed, etc.
            Stop();

            // Close the XPS document (writes it to disk)
            m_xpsDocument.Close();

            // Close the XPS package
            ((IDisposable)m_package).Dispose();
        }

        // private methods

        /// <summary>
        /// Start generating the XPS document.  Begins a document sequence and 
        /// document.
        /// </summary>
        private void Start()
        {
            // The sequence must exist before a fixed document can be added to it, and pages are
            // then added to that document.
            m_documentSequenceWriter = m_xpsDocument.AddFixedDocumentSequence();
            m_fixedDocumentWriter = m_documentSequenceWriter.AddFixedDocument();
        }

        /// <summary>
        /// Stop the XPS document.  Ends the document and document sequence.
        /// </summary>
        private void Stop()
        {
            // Close out document pages
            m_fixedDocumentWriter.Commit();

            // Attach a default print ticket from the printer
            if (m_AttachPrintTicket)
            {
                // Attach a default print ticket from the printer
                m_documentSequenceWriter.PrintTicket = GetPrintTicketFromPrinter();
            }

            // Close out the document sequences
            m_documentSequenceWriter.Commit();
        }

        /// <summary>
        /// Start an 8.5" x 11" page.
        /// </summary>
        public void StartA4Page()
        {
            // Convert from inches to device-independent units (1/96th inch per unit)
            StartPage(816, 1056);
        }

        /// <summary>
        /// Width and height are in 1/96 inch units; every StartPage needs a matching EndPage before
        /// the next page or Dispose.
        /// </summary>
        private void StartPage(int width, int height)
        {
            // Start the page
            m_fixedPageWriter = m_fixedDocumentWriter.AddFixedPage();

            // Add resources for the page
            m_resources = AddPageResources(m_fixedPageWriter);

            // Create page content
            XmlWriter writer = m_fixedPageWriter.XmlWriter;
            // This start element stays open so Glyphs can be written inside it; EndPage closes it.
            writer.WriteStartElement("FixedPage");
            writer.WriteAttributeString("Width", width.ToString());
            writer.WriteAttributeString("Height", height.ToString());
            writer.WriteAttributeString("xmlns", "http://schemas.microsoft.com/xps/2005/06");
            writer.WriteAttributeString("xml:lang", "en-US");
        }

        /// <summary>
        /// Uses index 1 of the fonts list, the font added second in AddPageResources, at a fixed 14
        /// unit em size; x and y are the glyph baseline origin.
        /// </summary>
        public void WriteOutput(int x, int y, string text)
        {
            // Reference font resource
            var fontResource = m_resources["XpsFont"][1];

            // Generate text
            XmlWriter writer = m_fixedPageWriter.XmlWriter;
            writer.WriteStartElement("Glyphs");
            writer.WriteAttributeString("Fill", "#ff000000");
            writer.WriteAttributeString("FontUri", fontResource.Uri.ToString());
            writer.WriteAttributeString("FontRenderingEmSize", "14");
            writer.WriteAttributeString("OriginX", x.ToString());
            writer.WriteAttributeString("OriginY", y.ToString());
            writer.WriteAttributeString("UnicodeString", text);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Closes the FixedPage element opened in StartPage before committing, otherwise the page
        /// markup is left unbalanced.
        /// </summary>
        public void EndPage()
        {
            // Close out page
            m_fixedPageWriter.XmlWriter.WriteEndElement();
            m_fixedPageWriter.Commit();
        }

        /// <summary>
        /// Add resources used by pages
        /// </summary>
        /// <param name="fixedPageWriter"></param>
        /// <returns></returns>
        private Dictionary<string, List<XpsResource>> AddPageResources(IXpsFixedPageWriter fixedPageWriter)
        {
            // Fonts are added again for every page, so each page refers only to its own font
            // parts.
            var resources = new Dictionary<string, List<XpsResource>>();

            // font resource
            var fontResources = new List<XpsResource>();
            try
            {
                // The first font is written with its first 32 bytes XORed with a key taken from
                // its part name, so the part name must hold a GUID.
                XpsFont courierFont = fixedPageWriter.AddFont();
                WriteObfuscatedStream(courierFont.Uri.ToString(), courierFont.GetStream(), "courier.ttf");
                courierFont.Commit();
                fontResources.Add(courierFont);

                // Passing false adds this font without the header XOR, so its bytes are copied
                // unchanged.
                XpsFont arialFont = fixedPageWriter.AddFont(false);
                WriteToStream(arialFont.GetStream(), "arial.ttf");
                arialFont.Commit();
                fontResources.Add(arialFont);

                resources.Add("XpsFont", fontResources);
                return resources;
            }
            catch (XpsPackagingException)
            {
                // Rethrowing keeps the original stack trace; no other exception type is caught
                // here.
                throw;
            }
        }

        /// <summary>
        /// Write a stream to disk
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="resource"></param>
        private void WriteToStream(Stream stream, string resource)
        {
            // set up a buffer for reading the file 4KB at a time;
            // write to output stream with each read
            byte[] buffer = new byte[4096];
            int bytesRead = 0;

            // Read resource file to output stream
            using (FileStream fileStream = new FileStream(resource, FileMode.Open, FileAccess.Read))
            {
                // Read may return fewer than 4096 bytes, so only bytesRead bytes are written each
                // time; zero marks end of file.
                while ((bytesRead = fileStream.Read(buffer, 0, 4096)) > 0)
                {
                    stream.Write(buffer, 0, bytesRead);
                }
            }
        }

        /// <summary>
        /// Utility method to get an XPS font stream
        /// </summary>
        /// <param name="resourceName">Name of font resource.  Has form /fonts/{guid}.odttf </param>
        /// <param name="stream">Stream (from font resource) used as basis to write obfuscated font.</param>
        /// <param name="resource">File that has the font.</param>
        private void WriteObfuscatedStream(string resourceName, Stream stream, string resource)
        {
            // A font obfusication key must be be specified

            // Set up a buffer for reading the file 4KB at a time;
            // write to output stream with each read
            int bufferSize = 4096;
            // 16 key bytes from the GUID, applied twice across the 32 byte header.
            int keyLength = 16;
            int headerLength = 32;

            // Set up font key bytes
            // Typically you acquire a new GUID.
            // The GUID can be forced from file name, which is the method used here.
            int index = resourceName.LastIndexOf('/') + 1;
            // Takes the text between the last '/' and the last '.', so "/fonts/{guid}.odttf"
            // yields the GUID; a name without that form makes Substring or the Guid constructor
            // throw.
            int length = resourceName.LastIndexOf('.') - index;
            resourceName = resourceName.Substring(index, length);
            Guid fontGuid = new Guid(resourceName);

            // Generate obfuscation key
            string fontGuidString = fontGuid.ToString("N");
            // The "N" format is 32 hex digits with no dashes, so each pair of digits becomes one
            // key byte, giving 16 bytes.
            byte[] key = new byte[keyLength];
            for (var a = 0; a < key.Length; a++)
            {
                key[a] = Convert.ToByte(fontGuidString.Substring(a * 2, 2), 16);
            }

            // Read resource file to output stream as a binary stream.  The first 32 bytes are obfuscated
            // using the key.
            using (FileStream fileStream = new FileStream(resource, FileMode.Open))
            {
                // Read header.
                var header = new byte[headerLength];
                // The return value is not checked; a file shorter than 32 bytes still has 32 bytes
                // written.
                fileStream.Read(header, 0, headerLength);
                // XOR the header with the key bytes taken in reverse order
                for (var a = 0; a < headerLength; a++)
                {
                    // Key bytes are used from last to first: header byte 0 uses key[15], byte 15
                    // uses key[0], byte 16 uses key[15] again.
                    var guidIndex = key.Length - (a % key.Length) - 1;
                    header[a] ^= key[guidIndex];
                }
                stream.Write(header, 0, headerLength);

                // Write the rest of the file
                header = new byte[bufferSize];
                int bytesRead = 0;
                while ((bytesRead = fileStream.Read(header, 0, bufferSize)) > 0)
                {
                    stream.Write(header, 0, bytesRead);
                }
            }
        }

        /// <summary>
        /// Builds a PrintTicket by querying a default printer's print capabilities.
        /// This function requires a using System.Printing; directive
        /// </summary>
        private PrintTicket GetPrintTicketFromPrinter()
        {
            // The first queue returned by the local print server is used, which need not be the
            // system default printer.
            PrintQueue defaultPrintQueue = null;

            // Query for print servers
            LocalPrintServer localPrintServer = new LocalPrintServer();

            // Take the first queue
            var iterator = localPrintServer.GetPrintQueues().GetEnumerator();
            // With no print queues, null is returned and assigned as the print ticket.
            if (iterator.MoveNext())
            {
                defaultPrintQueue = iterator.Current;
            }
            else
            {
                // Exit if there are no print queues defined.
                return null;
            }

            // Set up print ticket based on print capabilities.
            PrintTicket ticket = defaultPrintQueue.DefaultPrintTicket;

            // Each option is set only when the printer reports it, so the ticket never asks for a
            // feature the queue lacks.
            PrintCapabilities printCapabilities = defaultPrintQueue.GetPrintCapabilities();
            if (printCapabilities.CollationCapability.Contains(Collation.Collated))
            {
                // Select collated
                ticket.Collation = Collation.Collated;
            }
            if (printCapabilities.DuplexingCapability.Contains(Duplexing.TwoSidedLongEdge))
            {
                // Select duplexing
                ticket.Duplexing = Duplexing.TwoSidedLongEdge;
            }
            if (printCapabilities.StaplingCapability.Contains(Stapling.StapleDualLeft))
            {
                // Select stapling if it is supported
                ticket.Stapling = Stapling.StapleDualLeft;
            }

            return ticket;
        }
    }
}
