/*
 * Imports an Oculus Keratograph export from a watched folder. FileCreated reacts only to the
 * trigger file and hands its path to ImportData. ParseImportData reads patient data from
 * Patient.txt, or from the trigger file's last line using the date format in TOPO.INI, and builds
 * a measurement from the cornea point list for each eye whose CORNEA file exists. The
 * _useAlternateFilenames flag is shared by all the file-name properties: IsEyeExported switches it
 * to whichever name variant it finds and leaves it there, so the cornea read for that eye uses the
 * same variant. RemoveOculusFiles deletes both variants and restores the flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Ionic.Zip;
using log4net;
using Newtonsoft.Json;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    /// <summary>
    /// OCULUS Keratograme
    /// </summary>
    public class TopographerOculusKeratograph : TopographerBase
    {
        /// <summary>
        /// Order of the day, month and year fields in a patient birth date. ParseDate takes the
        /// field positions from it, and Unknown, set for any unrecognised TOPO.INI code, makes
        /// ParseDate return DateTime.MinValue.
        /// </summary>
        protected enum DateFormatEnum
        {
            DMY,
            MDY,
            YMD,
            Unknown
        }

        private static readonly ILog Log = LogManager.GetLogger(typeof(TopographerOculusKeratograph));
        /// <summary>
        /// False selects the plain file names (CORNEA.OD) and true the "00" variants (CORNEA00.OD).
        /// Only IsEyeExported and RemoveOculusFiles change it, and its value carries over between
        /// calls and imports.
        /// </summary>
        private bool _useAlternateFilenames;

        /// <summary>
        /// The name of the CSV file.
        /// </summary>
        protected virtual string CsvFileName => "trigger.trg";

        protected virtual int AxisFlatCsvIndex => 15;

        /// <summary>
        /// The format to parse dates from Oculus.
        /// </summary>
        protected DateFormatEnum DateFormat { get; set; }

        /// <summary>
        /// The seperator to parse dates from Oculus.
        /// </summary>
        protected char DateSeperator { get; set; }

        /// <summary>
        /// GetClientData reads this file before the trigger file, so when it exists its line-based
        /// format is used instead of the CSV line.
        /// </summary>
        protected virtual string PatientFilename => "Patient.txt";

        /// <summary>
        /// OD files hold the right eye and OS files the left, matching the right flag passed to
        /// IsEyeExported and GetCylindricalCoordinatesData.
        /// </summary>
        protected virtual string CorneaOdFilename => _useAlternateFilenames ? "CORNEA00.OD" : "CORNEA.OD";

        protected virtual string CorneaOsFilename => _useAlternateFilenames ? "CORNEA00.OS" : "CORNEA.OS";

        protected virtual string CenterOdFilename => _useAlternateFilenames ? "CENTER00.OD" : "CENTER.OD";

        protected virtual string CenterOsFilename => _useAlternateFilenames ? "CENTER00.OS" : "CENTER.OS";

        protected virtual string EyeParaFilename => _useAlternateFilenames ? "EY-PARA00.DAT" : "EY-PARA.DAT";

        #region constructor

        public TopographerOculusKeratograph(List<MonitoringDirectory> monitoringDirectories,
            TopoServiceConfigurationSection serviceConfiguration,
            TopographerConfigurationElement topographerConfiguration)
            : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
        {
            // yyyy-mm-dd is the default until GetDateFormat reads a valid TOPO.INI.
            DateFormat = DateFormatEnum.YMD;
            DateSeperator = '-';
        }

        #endregion

        #region interface functions

        /// <summary>
        /// Check if this topographer support directory monitoring.
        /// </summary>
        /// <returns>True if this topographer supports directory monitoring, false if not.</returns>
        public override bool SupportsDirectoryMonitoring() => true;

        /// <summary>
        /// Check if this topographer support measurement selection.
        /// </summary>
        /// <returns>True if this topographer supports measurement selection, false if not.</returns>
        public override bool SupportsMeasurementSelection() => false;

        #endregion interface functions

        #region common functions

        /// <summary>
        /// Starts an import only for Created events whose file name equals CsvFileName, ignoring
        /// case. Every other file of the export is left for the import to find in the same folder.
        /// </summary>
        protected override void FileCreated(object sender, FileSystemEventArgs e)
        {
            if (e.ChangeType == WatcherChangeTypes.Created)
            {
                // Lower-casing does not change the name check, which ignores case anyway, but
                // ImportData receives the lower-cased path.
                var filePath = e.FullPath.ToLowerInvariant();
                if (string.Compare(Path.GetFileName(filePath), CsvFileName, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    return;
                }

                ImportData(filePath);
            }
        }

        /// <summary>
        /// Parse the data and create a measurement data object from it.
        /// </summary>
        /// <param name="filePath">The path to the data file to import or to the folder containing the exported files.</param>
        /// <returns>The parsed data object.</returns>
        protected override ImportTopographicMeasurementsModel ParseImportData(string filePath)
        {
            // A missing path or file stops the import before any folder reads.
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }

            var importFolder = Path.GetDirectoryName(filePath);
            // May be null when neither patient file exists or the text file is short or
            // unparsable. That null is stored on both eyes' measurements without a check.
            var clientData = GetClientData(importFolder);

            var totalMeasurementData = new ImportTopographicMeasurementsModel();

            // The left (OS) eye is checked first. Because IsEyeExported may leave the
            // alternate-name flag switched, the right-eye check starts from whichever variant the
            // left eye used.
            if (IsEyeExported(importFolder, false))
            {
                var refractionData = GetRefractionData(importFolder, false);
                var measurementData = GetMeasurementData(importFolder, clientData, refractionData, false);
                totalMeasurementData.LeftMeasurements.Add(measurementData);
            }

            if (IsEyeExported(importFolder, true))
            {
                var refractionData = GetRefractionData(importFolder, true);
                var measurementData = GetMeasurementData(importFolder, clientData, refractionData, true);
                totalMeasurementData.RightMeasurements.Add(measurementData);
            }

            return totalMeasurementData;
        }

       

        /// <summary>
        /// Deletes every Oculus export file under both naming variants. The first block uses the
        /// current flag, the flip selects the other set, and the second flip restores the flag so
        /// later lookups see the same state as before. CsvFileName does not depend on the flag, so
        /// its second delete finds nothing.
        /// </summary>
        protected virtual void RemoveOculusFiles(string importPath)
        {
            DeleteIfExists(Path.Combine(importPath, CsvFileName));
            DeleteIfExists(Path.Combine(importPath, CorneaOdFilename));
            DeleteIfExists(Path.Combine(importPath, CorneaOsFilename));
            DeleteIfExists(Path.Combine(importPath, CenterOdFilename));
            DeleteIfExists(Path.Combine(importPath, CenterOsFilename));
            DeleteIfExists(Path.Combine(importPath, EyeParaFilename));

            _useAlternateFilenames = !_useAlternateFilenames;

            DeleteIfExists(Path.Combine(importPath, CsvFileName));
            DeleteIfExists(Path.Combine(importPath, CorneaOdFilename));
            DeleteIfExists(Path.Combine(importPath, CorneaOsFilename));
            DeleteIfExists(Path.Combine(importPath, CenterOdFilename));
            DeleteIfExists(Path.Combine(importPath, CenterOsFilename));
            DeleteIfExists(Path.Combine(importPath, EyeParaFilename));

            _useAlternateFilenames = !_useAlternateFilenames;
        }

        /// <summary>
        /// Checks for the file first, so absent files are skipped without a call to FileHelper.
        /// Absent files are normal when only one variant or one eye was exported.
        /// </summary>
        private static void DeleteIfExists(string file)
        {
            if (File.Exists(file))
            {
                FileHelper.DeleteFile(file, 10);
            }
        }

        #endregion common functions

        #region protected functions

        /// <summary>
        /// Looks for one eye's CORNEA file (right means OD) under the current name variant, then
        /// under the other. On success the flag stays on the variant that matched, which later name
        /// lookups for this eye depend on; on failure it is put back. Example: the flag is false,
        /// CORNEA.OS is missing and CORNEA00.OS exists, so the flag becomes true, the method
        /// returns true, and GetCylindricalCoordinatesData then reads CORNEA00.OS.
        /// </summary>
        private protected bool IsEyeExported(string path, bool right)
        {
            if (!File.Exists(Path.Combine(path, right ? CorneaOdFilename : CorneaOsFilename)))
            {
                // Try with alternative filenames (Oculus uses the "00" variant when there is already an export)
                _useAlternateFilenames = !_useAlternateFilenames;

                if (!File.Exists(Path.Combine(path, right ? CorneaOdFilename : CorneaOsFilename)))
                {
                    // We still didn't find the file, return false
                    _useAlternateFilenames = !_useAlternateFilenames;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns patient data from Patient.txt when that file exists, otherwise from the trigger
        /// file, otherwise null.
        /// </summary>
        protected ImportTopographicMeasurementClientModel GetClientData(string importFolder)
        {
            string patientFileName = Path.Combine(importFolder, PatientFilename);
            if (File.Exists(patientFileName))
            {
                // Legacy Patient.txt file found

                string[] data = FileHelper.ReadAllLines(patientFileName, 10);
                return GetPatientDataFromTxt(data);
            }

            // Try to get the data from the "trigger.trg" file
            string csvFileName = Path.Combine(importFolder, CsvFileName);
            // When CsvFileName is also "Patient.txt", as in the Pentacam subclasses, the first
            // branch has already handled that file. This branch is then reached only when the file
            // is absent, and it finds nothing.
            if (File.Exists(csvFileName))
            {
                string[] data = FileHelper.ReadAllLines(csvFileName, 10);
                // Must run before GetPatientDataFromCsv because ParseDate reads DateFormat and
                // DateSeperator. Its result is ignored, so without TOPO.INI the values left by the
                // constructor or an earlier import are used.
                GetDateFormat(importFolder);
                return GetPatientDataFromCsv(data);
            }

            return null;
        }

        /// <summary>
        /// Expects the last name, first name, day, month and year on separate lines. With fewer
        /// than five lines, the names already read are discarded and null is returned. Example: day
        /// "5", month "3" and year "82" give ConvertYear(82) = 1982 and 5 March 1982. Any
        /// non-numeric field or invalid date is logged and yields null.
        /// </summary>
        private ImportTopographicMeasurementClientModel GetPatientDataFromTxt(string[] txtFileLines)
        {
            try
            {
                if (txtFileLines.Length < 2)
                {
                    return null;
                }

                ImportTopographicMeasurementClientModel data = new ImportTopographicMeasurementClientModel { LastName = txtFileLines[0], FirstName = txtFileLines[1] };

                if (txtFileLines.Length < 5)
                {
                    return null;
                }

                DateTime birthday = new DateTime(ConvertYear(Convert.ToInt32(txtFileLines[4])), Convert.ToInt32(txtFileLines[3]), Convert.ToInt32(txtFileLines[2]));
                // ToShortDateString formats with the current culture, so the stored birth date
                // string follows the service machine's settings.
                data.BirthDate = birthday.ToShortDateString();

                return data;
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Uses only the last line, split on ';': field 0 is the last name, field 1 the first name
        /// and field 3 the birth date, with field 2 skipped. There is no exception handling here,
        /// so a line with fewer than four fields throws to the caller. A bad date only becomes the
        /// short date of DateTime.MinValue.
        /// </summary>
        private ImportTopographicMeasurementClientModel GetPatientDataFromCsv(string[] csvFileLines)
        {
            if (csvFileLines.Length == 0)
            {
                return null;
            }

            string[] lastLine = csvFileLines[csvFileLines.Length - 1].Split(';');

            ImportTopographicMeasurementClientModel data = new ImportTopographicMeasurementClientModel { LastName = lastLine[0], FirstName = lastLine[1], BirthDate = ParseDate(lastLine[3].Trim()).ToShortDateString() };

            return data;
        }


        /// <summary>
        /// Parse a date. Examples:
        ///    dd.MM.yyyy
        ///    dd.MM.yy
        /// </summary>
        /// <param name="date">The date string to parse.</param>
        /// <returns>The created date or DateTime.MinValue if an exception occured.</returns>
        private DateTime ParseDate(string date)
        {
            // Splits on DateSeperator and needs exactly three numeric parts, which DateFormat puts
            // in order. Example: DMY with '.' turns "05.03.82" into v0=5, v1=3, v2=82 and builds 5
            // March 1982. A wrong part count, a non-numeric part, an invalid date or the Unknown
            // format all give DateTime.MinValue; only the exceptions are logged.
            DateTime ret = DateTime.MinValue;

            try
            {
                var split = date.Split(DateSeperator);
                if (split.Length != 3)
                {
                    return DateTime.MinValue;
                }

                var v0 = Convert.ToInt32(split[0]);
                var v1 = Convert.ToInt32(split[1]);
                var v2 = Convert.ToInt32(split[2]);

                switch (DateFormat)
                {
                    case DateFormatEnum.DMY:
                        ret = new DateTime(ConvertYear(v2), v1, v0);
                        break;

                    case DateFormatEnum.MDY:
                        ret = new DateTime(ConvertYear(v2), v0, v1);
                        break;

                    case DateFormatEnum.YMD:
                        ret = new DateTime(ConvertYear(v0), v1, v2);
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }

            return ret;
        }

        /// <summary>
        /// Years of 1900 or more pass unchanged. Smaller values get 1900 added, then 100 more if
        /// the result is 100 or more years before the current year. Example: 82 becomes 1982 while
        /// that is less than a century ago, and 5 becomes 1905, then 2005 once 1905 is a century
        /// back.
        /// </summary>
        private static int ConvertYear(int year)
        {
            if (year >= 1900)
            {
                return year;
            }

            year += 1900;
            if (DateTime.Now.Year - year < 100)
            {
                return year;
            }

            return year + 100;
        }

        protected ImportTopographicMeasurementModel GetMeasurementData(string importFolder, ImportTopographicMeasurementClientModel clientData, ImportTopographicMeasurementRefractionModel refractionData, bool right)
        {
            // Performed is the import time, not a time read from the export files.
            var now = DateTime.Now;

            var cylindricalCoordinatesData = GetCylindricalCoordinatesData(importFolder, right);

            var measurementData = new ImportTopographicMeasurementModel
            {
                Performed = now,
                TopographerModel = Model.ToString(),
                TopographerName = Name,
                ClientData = clientData,
                RefractionData = refractionData,
                CylindricalCoordinatesData = cylindricalCoordinatesData
            };

            return measurementData;
        }

        /// <summary>
        /// Reads one point per line of the eye's CORNEA file. A missing file gives an empty list
        /// rather than an error.
        /// </summary>
        private IList<CylindricalCoordinateDataModel> GetCylindricalCoordinatesData(string importFolder, bool right)
        {
            var cylindricalCoordinates = new List<CylindricalCoordinateDataModel>();

            // Read measurement points
            var corneaFileName = Path.Combine(importFolder, right ? CorneaOdFilename : CorneaOsFilename);
            if (!File.Exists(corneaFileName))
            {
                return cylindricalCoordinates;
            }

            var fileData = FileHelper.ReadAllLines(corneaFileName, 10);
            foreach (string line in fileData)
            {
                // Prepares each line for splitting on single spaces. It drops the "Seg:" label,
                // collapses double spaces, turns decimal commas into points and puts a space
                // before each minus. The code then takes field 0 as the segment, field 2 as the
                // radius and field 4 as the height. A line without these fields as numbers throws
                // and ends the read.
                var data = line.Replace("Seg:", "").Replace("  ", " ").Replace(",", ".").Replace("-", " -").Trim().Split(' ');
                // Maps segment 0..99 to 0..2π in 100 equal steps.
                var angle = Convert.ToInt32(data[0].Trim()) / 100.0 * 2.0 * Math.PI;
                // XmlConvert parses without regard to culture and expects '.' as the decimal
                // point, which is why commas were replaced above.
                var radius = XmlConvert.ToDouble(data[2]);

                // Messspots am Limbus verwerfen (wegen verschiedenen Basiskurven müssen wir normalize unbedingt auf 9mm machen)
                if (radius < 5.5)
                {
                    cylindricalCoordinates.Add(new CylindricalCoordinateDataModel
                    {
                        Angle = angle,
                        Height = XmlConvert.ToDouble(data[4]),
                        Radius = radius
                    });
                }
            }

            return cylindricalCoordinates;
        }

        protected ImportTopographicMeasurementRefractionModel GetRefractionData(string importPath, bool right)
        {
            var refractionData = new ImportTopographicMeasurementRefractionModel();

            return refractionData;
        }

        /// <summary>
        /// Reads the third line of the eye's CENTER file as "label:value" and stores the value as
        /// CorneaDiameter, with a decimal comma turned into a point. Example: a value part "11,8"
        /// becomes 11.8. A missing file, fewer than three lines or anything other than exactly one
        /// ':' returns the model unchanged.
        /// </summary>
        protected virtual ImportTopographicMeasurementRefractionModel GetCorneaDiameter(string importFolder, bool right, ImportTopographicMeasurementRefractionModel refractionData)
        {
            string fileName = Path.Combine(importFolder, right ? CenterOdFilename : CenterOsFilename);
            if (!File.Exists(fileName))
            {
                return refractionData;
            }

            String[] data = FileHelper.ReadAllLines(fileName, 10);
            if (data.Length < 3)
            {
                return refractionData;
            }

            String[] split = data[2].Split(':');
            if (split.Length != 2)
            {
                return refractionData;
            }

            String value_s = split[1].Replace(",", ".");
            refractionData.CorneaDiameter = XmlConvert.ToDecimal(value_s);
            return refractionData;
        }

        /// <summary>
        /// Parse the Oculus TOPO.INI file to read the configured date format and seperator used in the Patient.txt file.
        /// The two values are initialised as the yyyy-mm-dd if the file couldn't be parsed.
        /// 
        /// Examples:
        ///  yyyy-mm-dd  = YMD + '-'
        ///  dd.mm.yyyy  = DMY + '.'
        /// 
        /// </summary>
        /// <param name="folder"></param>
        /// <returns>true if TOPO.INI was found and parsed, false if not.</returns>
        protected virtual bool GetDateFormat(string folder)
        {
            // Looks for TOPO.INI next to the exported files.
            String filePath = Path.Combine(folder, "TOPO.INI");

            if (!File.Exists(filePath))
            {
                return false;
            }

            try
            {
                // Open the file for reading.
                using (BinaryReader reader = new BinaryReader(File.OpenRead(filePath)))
                {
                    //Read the environement setting.
                    byte[] bEnv = new byte[12];
                    // Reads only the first 12 bytes: byte 10 holds the date-order code and byte 11
                    // the separator character.
                    reader.Read(bEnv, 0, 12);

                    // Stores the separator before the format is checked, so an unknown code still
                    // overwrites it. Both values stay on the instance for later imports.
                    DateSeperator = (char)bEnv[11];
                    DateFormat = ConvertDateFormat(bEnv[10]);
                    return DateFormat != DateFormatEnum.Unknown;
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }

            return false;
        }

        /// <summary>
        /// Maps TOPO.INI codes 0, 1 and 2 to DMY, MDY and YMD. Any other code gives Unknown, which
        /// makes GetDateFormat return false.
        /// </summary>
        protected DateFormatEnum ConvertDateFormat(int formatNumber)
        {
            switch (formatNumber)
            {
                case 0:
                    return DateFormatEnum.DMY;

                case 1:
                    return DateFormatEnum.MDY;

                case 2:
                    return DateFormatEnum.YMD;

                default:
                    return DateFormatEnum.Unknown;
            }
        }

        #endregion protected functions
    }
}
