/*
 * Writes the counters to a file named from the serial number (or, without one, the device name)
 * and the time to the second, in Documents for a user export or the temporary folder for sending,
 * and returns the path. StartExport picks the folder, name and date, then gives the same counters,
 * date and string table to WriteXml or WriteCsv. Both writers pair counters[i] with
 * rowTitleKeys[i], so counters must come in print-then-scan order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Text;
using System.Xml;
using Jalrovik.CoreServices.Common;
using Jalrovik.CoreServices.Common.Localization;

namespace Jalrovik.CounterFileSending.Controller
{
    /// <summary>
    /// Writes the device's counters (device name, serial number, date, then one row per function:
    /// print, and scan for an MFP, as the main window lists them) to a CSV or XML file.
    /// </summary>
    public class ExportController
    {
        #region Attributes

        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger("cntrMntr.log");
        /// <summary>
        /// Row titles by counter position: index 0 is print and index 1 is scan. Counters past the
        /// end of this array are not written.
        /// </summary>
        private static readonly string[] rowTitleKeys = { "printer_row_title", "scanner_row_title" };
        private readonly string format;

        #endregion

        #region Constructor

        /// <summary>format: "CSV" or "XML".</summary>
        public ExportController(string format)
        {
            this.format = format;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the counter file and returns its full path. userExport: true for the user's own copy,
        /// kept in the Documents folder; false for a file to be sent, written to the temporary folder.
        /// </summary>
        public string StartExport(List<string> counters, bool userExport)
        {
            ResourceManager resmgr = CommonStringResourceManager.StringResourceManager;
            DateTime now = DateTime.Now;
            string folder = userExport ? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) : Path.GetTempPath();
            // The extension is the format lowercased, so "CSV" gives ".csv". Two exports with the
            // same name in the same second get the same path, and the later one replaces the
            // earlier file.
            string path = Path.Combine(folder, GetFileBaseName(now) + "." + format.ToLowerInvariant());
            string date = DataController.GetDate();

            // Only the exact text "XML" selects the XML writer; any other value is written as CSV.
            if (format == "XML")
            {
                WriteXml(path, counters, date, resmgr);
            }
            else
            {
                WriteCsv(path, counters, date, resmgr);
            }

            logger.Info("ExportController: counters exported to " + path);
            return path;
        }

        private static string GetFileBaseName(DateTime now)
        {
            // A non-empty serial number is used first. Invalid file name characters and spaces
            // become '_', so serial "AB 12" gives "Counter_AB_12_" followed by yyyyMMddHHmmss.
            string name = string.IsNullOrEmpty(ApplicationData.SerialNumber) ? ApplicationData.DeviceName : ApplicationData.SerialNumber;
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            return "Counter_" + name.Replace(' ', '_') + "_" + now.ToString("yyyyMMddHHmmss");
        }

        private static void WriteCsv(string path, List<string> counters, string date, ResourceManager resmgr)
        {
            StringBuilder csv = new StringBuilder();
            AppendCsvRow(csv, resmgr.GetString("export_device_name"), ApplicationData.DeviceName);
            AppendCsvRow(csv, resmgr.GetString("export_serial_number"), ApplicationData.SerialNumber);
            AppendCsvRow(csv, resmgr.GetString("export_date"), date);
            // Three label/value rows are followed by a header row and then one row per counter. A
            // printer with only a print count gets a single counter row.
            AppendCsvRow(csv, resmgr.GetString("function_group"), resmgr.GetString("counter_column_total"));
            for (int i = 0; i < counters.Count && i < rowTitleKeys.Length; i++)
            {
                AppendCsvRow(csv, resmgr.GetString(rowTitleKeys[i]), counters[i]);
            }
            // With Encoding.UTF8, File.WriteAllText starts the file with a byte order mark, and it
            // overwrites any existing file at path.
            File.WriteAllText(path, csv.ToString(), Encoding.UTF8);
        }

        private static void AppendCsvRow(StringBuilder csv, string name, string value)
        {
            csv.Append(EscapeCsv(name)).Append(',').Append(EscapeCsv(value)).Append("\r\n");
        }

        private static string EscapeCsv(string field)
        {
            // A null field, such as an unset serial number, is written as empty. A field with a
            // comma, quote or line break is quoted with its inner quotes doubled, so A"B,C becomes
            // "A""B,C".
            field = field ?? string.Empty;
            if (field.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
            {
                return field;
            }
            return "\"" + field.Replace("\"", "\"\"") + "\"";
        }

        private static void WriteXml(string path, List<string> counters, string date, ResourceManager resmgr)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = Encoding.UTF8;
            using (XmlWriter xml = XmlWriter.Create(path, settings))
            {
                xml.WriteStartElement("CounterData");
                xml.WriteElementString("DeviceName", ApplicationData.DeviceName);
                // SerialNumber has no default value, so null is written as empty.
                xml.WriteElementString("SerialNumber", ApplicationData.SerialNumber ?? string.Empty);
                xml.WriteElementString("Date", date);
                xml.WriteStartElement("Counters");
                for (int i = 0; i < counters.Count && i < rowTitleKeys.Length; i++)
                {
                    xml.WriteStartElement("Counter");
                    xml.WriteAttributeString("Function", resmgr.GetString(rowTitleKeys[i]));
                    xml.WriteAttributeString("Total", counters[i]);
                    xml.WriteEndElement();
                }
                // These two end calls close Counters and then the CounterData root. Disposing the
                // writer then flushes the file.
                xml.WriteEndElement();
                xml.WriteEndElement();
            }
        }

        #endregion
    }
}
