/*
 * Imports OCULUS Pentacam exports that also carry corneo-scleral profile (CSP) data.
 * ParseImportData follows the Keratograph flow but requires patient data. It reads the CSP map
 * once, attaches it to the measurement of the eye the map names, and then deletes every file in
 * the import folder. GetCspHeightData picks the MAPMATRIX CSV with the highest numeric prefix and
 * turns its 201 by 201 height grid into X/Y/Z points. It then scans for the [PATIENT] section to
 * get the eye and for the [CSP RESULTS] section to get the cornea and sclera best-fit values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;
using System.Xml;
using System.Text.RegularExpressions;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    /// <summary>
    /// OCULUS Pentacam
    /// </summary>
    public class TopographerOculusPentacamCSP : TopographerOculusKeratograph
    {
        protected override ImportTopographicMeasurementsModel ParseImportData(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }

            var importFolder = Path.GetDirectoryName(filePath);
            var clientData = GetClientData(importFolder);
            // Unlike the base import, missing or unparsable patient data aborts here, before
            // anything is read or deleted.
            if (clientData == null)
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }

            var totalMeasurementData = new ImportTopographicMeasurementsModel();

            // One map file serves the whole export, so it is read once and given to at most one
            // eye. Null means no map file was found.
            var cspData = GetCspHeightData(importFolder);

            if (IsEyeExported(importFolder, false))
            {
                var refractionData = GetRefractionData(importFolder, false);
                var measurementData = GetMeasurementData(importFolder, clientData, refractionData, false);
                // The left eye gets the map only when the map's Eye line did not say OD.
                if (cspData != null && !cspData.isOD)
                {
                    measurementData.cspData = cspData;
                }
                totalMeasurementData.LeftMeasurements.Add(measurementData);
            }

            if (IsEyeExported(importFolder, true))
            {
                var refractionData = GetRefractionData(importFolder, true);
                var measurementData = GetMeasurementData(importFolder, clientData, refractionData, true);
                if (cspData != null && cspData.isOD)
                {
                    measurementData.cspData = cspData;
                }
                totalMeasurementData.RightMeasurements.Add(measurementData);
            }


            // Removing the contents of an import folder.
            DirectoryInfo di = new DirectoryInfo(importFolder);
            // Deletes every file directly in the import folder, including the trigger Patient.txt,
            // TOPO.INI and all CSV files, but leaves subfolders untouched. This runs only when
            // parsing succeeded. An exception from a delete leaves the method without returning
            // the parsed data.
            foreach (FileInfo file in di.GetFiles())
                file.Delete();

            return totalMeasurementData;
        }

        protected ImportTopographicCspModel GetCspHeightData(string importFolder)
        {
            var data = new ImportTopographicCspModel();
            var waveData = new List<ImportTopographicXyzModel>();

            // Fallback name for when no map file matches. It normally does not exist, so the
            // existence check below returns null.
            var latestMapMatrix = "00000000_CORNEO-SCLERAL_MAPMATRIX.CSV";
            var latestNum = 0;

            var csvFiles = Directory.GetFiles(importFolder, "*.CSV");
            // File names must look like <number>_CORNEO-SCLERAL_MAPMATRIX, matched
            // case-sensitively, and the largest number wins. Example: 24014000_... and
            // 24015000_... give the second file. A prefix that is not an integer makes int.Parse
            // throw, and a prefix of 0 or less is never chosen.
            foreach (var csvFile in csvFiles)
            {
                var fileName = Path.GetFileNameWithoutExtension(csvFile);
                var parts = fileName.Split('_');
                if (parts.Length == 3 && parts[1] == "CORNEO-SCLERAL" && parts[2] == "MAPMATRIX")
                {
                    int num = int.Parse(parts[0]);
                    if (num > latestNum)
                    {
                        latestNum = num;
                        latestMapMatrix = csvFile;
                    }
                }
            }

            // When a map was found, latestMapMatrix holds the full path from Directory.GetFiles.
            // Path.Combine returns a rooted second argument as is.
            var fileToParse = Path.Combine(importFolder, latestMapMatrix);
            if (!File.Exists(fileToParse))
            {
                return null;
            }

            //This is a shareholder CSV which contains the actual height data - not patient demographic data.
            //Remaining files pertain to individual eyes, left or right. We need to select the last CSV file 
            //(latest timestamp) which then contains the correct data. 
            //Example Format: 24014000_CORNEO-SCLERAL_MAPMATRIX.CSV

            var cGridSize = 201;
            using (var stream = new StreamReader(fileToParse))
            {

                // Skips the header's first field and reads the next 201 fields as the x
                // coordinates of the grid columns. A shorter header throws.
                var headerLine = stream.ReadLine();

                var xVals = headerLine.Split(';');
                var xAxis = new double[cGridSize];
                for (int i = 0; i <= 200; i++)
                {
                    xAxis[i] = XmlConvert.ToDouble(xVals[i + 1]);
                }

                string line;
                // Reads at most 201 grid rows and stops early at end of file; the counter only
                // limits how many rows are read. Each row starts with its y coordinate, followed
                // by 201 height cells, and empty cells produce no point.
                for (int i = cGridSize - 1; i >= 0; i--)
                {
                    line = stream.ReadLine();
                    if (line == null)
                        break;
                    var tokens = line.Split(';');
                    var yval = XmlConvert.ToDouble(tokens[0]);
                    for (int j = 0; j < cGridSize; j++)
                    {
                        var heightVal_s = tokens[j + 1];

                        if (!String.IsNullOrWhiteSpace(heightVal_s))
                        {
                            var xval = xAxis[j];
                            var heightval = XmlConvert.ToDouble(heightVal_s);

                            // Heights are divided by 1000, so a cell of 250 becomes Z = 0.25.
                            var coords = new ImportTopographicXyzModel()
                            {
                                X = xval,
                                Y = yval,
                                Z = heightval / 1000.0
                            };
                            waveData.Add(coords);
                        }
                    }


                }

                // After the grid, skips lines until one starts with [PATIENT]. If none is found,
                // every later read returns null and the eye and CSP values stay unset.
                string patientPattern = "^\\[PATIENT\\].*";
                Regex r1 = new Regex(patientPattern);
                line = stream.ReadLine();

                while (line != null && !r1.IsMatch(line))
                {
                    line = stream.ReadLine();
                }

                //Ignore the next two lines.
                stream.ReadLine(); //"[Cross Sectional Data]"
                stream.ReadLine(); //"Meridian; 0"

                //Should contain the left or right eye designation.
                line = stream.ReadLine();

                if (line != null)
                {
                    // When the line starts with "Eye", it must have at least two ';' fields. Only
                    // exactly "OD" marks the right eye; any other value marks the left.
                    string[] razzle = line.Split(';');
                    if (razzle[0] == "Eye")
                    {
                        if (razzle[1] == "OD")
                        {
                            data.isOD = true;
                        }
                        else
                        {
                            data.isOD = false;
                        }
                    }
                }

                // The search for [CSP RESULTS] continues after the eye line. The two lines after
                // it give, in their second field, the cornea and then the sclera best-fit value.
                string csppattern = "^\\[CSP RESULTS\\].*";
                Regex r2 = new Regex(csppattern);
                line = stream.ReadLine();

                while (line != null && !r2.IsMatch(line))
                {
                    line = stream.ReadLine();
                }

                line = stream.ReadLine();

                if(line != null)
                {
                    string[] res1 = line.Split(';');
                    data.BfsCornea = XmlConvert.ToDouble(res1[1]);
                }

                line = stream.ReadLine();

                if (line != null)
                {
                    string[] res2 = line.Split(';');
                    data.BfsSclera = XmlConvert.ToDouble(res2[1]);
                }
            };

            // Set even when no grid cells held data, so callers get an empty list rather than
            // null.
            data.heightData = waveData;
            return data;
        }
        /// <summary>
        /// Same overrides as the Pentacam class: imports start on Patient.txt, and its line format
        /// supplies the patient data.
        /// </summary>
        protected override string CsvFileName => "Patient.txt";
        protected override int AxisFlatCsvIndex => 11;

        #region constructor

        public TopographerOculusPentacamCSP(List<MonitoringDirectory> monitoringDirectories,
            TopoServiceConfigurationSection serviceConfiguration,
            TopographerConfigurationElement topographerConfiguration)
            : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
        {
        }

        #endregion
    }
}
