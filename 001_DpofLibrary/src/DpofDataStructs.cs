/*
 * Holds the header and per-image job fields of a DPOF order and prints them as text sections of
 * the AUTPRINT.MRK file. DpofWriter calls the header's Write once and then each job's Write in
 * list order on one writer. The file is therefore a single [HDR] block followed by one [JOB] block
 * per image, each closed by a blank line.
 */
using System;
using System.IO;

namespace DpofLibrary
{
    public class DpofHeaderSection
    {
        public String Revision { get; set; }
        public String Creater { get; set; }
        public String CreaterVersion { get; set; }
        public DateTime DateTime { get; set; }
        public String VenderName { get; set; }
        public String VenderAttribute { get; set; }
        public String VenderVersion { get; set; }
        public Int32 PrintChannel { get; set; }
        public String Description { get; set; }

        public void Write(TextWriter writer)
        {
            writer.WriteLine("[HDR]");
            writer.WriteLine("GEN REV = {0}", Revision);
            writer.WriteLine("GEN CRT = \"{0}\" -{1}", Creater, CreaterVersion);
            // The invariant culture keeps the colon-separated stamp the same whatever the
            // machine's locale.
            writer.WriteLine("GEN DTM = {0}", DateTime.ToString("yyyy:MM:dd:HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteLine("VUQ RGN = BGN");
            writer.WriteLine("VUQ VNM = \"{0}\" -ATR \"{1}\"", VenderName, VenderAttribute);
            writer.WriteLine("VUQ VER = {0}", VenderVersion);
            // D3 pads to three digits, so channel 5 prints as 005; values over 999 print in full.
            writer.WriteLine("PRT PCH = {0}", PrintChannel.ToString("D3"));
            writer.WriteLine("CFG DSC = \"{0}\" -ATR CMT", Description);
            writer.WriteLine("VUQ RGN = END");
            writer.WriteLine();
        }
    }

    public class DpofJobSection
    {
        public Int32 ProductID { get; set; }
        public String PrintType { get; set; }
        public Int32 Quantity { get; set; }
        public String Format { get; set; }
        /// <summary>
        /// Not printed by Write; DpofWriter.AddImage reads it to place the file and fills
        /// ImageSource from it.
        /// </summary>
        public String OriginalImagePath { get; set; }
        public String ImageSource { get; set; }
        public String Description { get; set; }
        public String VenderName { get; set; }
        public String VenderAttribute { get; set; }
        public String VenderVersion { get; set; }

        public void Write(TextWriter writer)
        {
            writer.WriteLine("[JOB]");
            writer.WriteLine("PRT PID = {0}", ProductID.ToString("D3"));
            writer.WriteLine("PRT TYP = {0}", PrintType);
            writer.WriteLine("PRT QTY = {0}", Quantity.ToString("D3"));
            writer.WriteLine("IMG FMT = {0}", Format);
            // Printed as set; AddImage gives it the form ../IMAGE/ plus the image's relative path.
            writer.WriteLine("<IMG SRC = \"{0}\">", ImageSource);
            writer.WriteLine("CFG DSC = \"{0}\" -ATR DTM", Description);
            writer.WriteLine("VUQ RGN = BGN");
            writer.WriteLine("VUQ VNM = \"{0}\" -ATR \"{1}\"", VenderName, VenderAttribute);
            writer.WriteLine("VUQ VER = {0}", VenderVersion);
            writer.WriteLine("VUQ RGN = END");
            writer.WriteLine();
        }
    }
}
