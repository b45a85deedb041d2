/*
 * Imports measurements from an XML export: LoadData turns every Exam element into an entry in an
 * intermediate NidekOpdScan3Data object. GetMeasurementsData then makes one model per exam and
 * files it under the right or left eye. Only DataPoint elements inside CurvatureData of type
 * "Axial Anterior" are read, taking the polar angle in whole degrees and the radius and height as
 * XML doubles. GetCylindricalCoordinatesData converts the angles to radians and drops points
 * beyond the radius limit. The holder classes' constructors create empty collections, so Client,
 * Measurements and DataPoints start as objects, not null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    public class NidekOpdScan3Client
    {
        public string BirthDate { get; set; }
        public string Gender { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }

    /// <summary>
    /// Alpha holds degrees as read from the file; it is converted to radians only in
    /// GetCylindricalCoordinatesData.
    /// </summary>
    public class NidekOpdScan3DataPoint
    {
        public double Height { get; set; }
        public double Radius { get; set; }
        public double Alpha { get; set; }
    }

    public class NidekOpdScan3Measurement
    {
        /// <summary>
        /// Set to "OD" or "OS" when the Eye attribute is "R" or "L"; any other value leaves it
        /// null.
        /// </summary>
        public string Odos { get; set; }

        public IList<NidekOpdScan3DataPoint> DataPoints { get; set; }

        public NidekOpdScan3Measurement()
        {            
            DataPoints = new List<NidekOpdScan3DataPoint>();
        }
    }

    public class NidekOpdScan3Data
    {
        public NidekOpdScan3Client Client { set; get; }

        public IList<NidekOpdScan3Measurement> Measurements { get; set; }

        public NidekOpdScan3Data()
        {
            Client = new NidekOpdScan3Client();
            Measurements = new List<NidekOpdScan3Measurement>();
        }
    }

    public class TopographerNidekOPDScan3 : TopographerBase
    {
        // ReSharper disable once InconsistentNaming
        private static readonly string[] ImportFileExtensions = { ".xml" };

        public TopographerNidekOPDScan3(List<MonitoringDirectory> monitoringDirectories,
                                        TopoServiceConfigurationSection serviceConfiguration,
                                        TopographerConfigurationElement topographerConfiguration)
            : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
        {
        }

        public override bool SupportsDirectoryMonitoring()
        {
            return true;
        }

        public override bool SupportsMeasurementSelection()
        {
            return false;
        }

        protected override void FileCreated(object sender, FileSystemEventArgs e)
        {
            if (e.ChangeType != WatcherChangeTypes.Created)
            {
                return;
            }

            var file = e.FullPath.ToLowerInvariant();
            var extension = Path.GetExtension(file);
            if (!ImportFileExtensions.Contains(extension))
            {
                return;
            }

            ImportData(file);
        }

        protected override ImportTopographicMeasurementsModel ParseImportData(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }

            // A path without a directory part is rejected before the file is opened.
            if (string.IsNullOrEmpty(Path.GetDirectoryName(filePath)))
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }

            var nidekOpdScan3Data = LoadData(filePath);

            var clientData = GetClientData(nidekOpdScan3Data);
            if (clientData == null)
            {
                throw new Exception("Topographer/Exception/ImportFileInvalid");
            }
            return GetMeasurementsData(nidekOpdScan3Data, clientData);
        }

        private static NidekOpdScan3Data LoadData(string filePath)
        {
            var nidekOpdScan3Data = new NidekOpdScan3Data();

            // A null XmlResolver stops XmlDocument from fetching external resources, such as DTDs,
            // that the file refers to.
            var xd = new XmlDocument { XmlResolver = null };
            using (var stream = FileHelper.ReadFile(filePath, 10))
            {
                xd.Load(stream);
                var xr = xd.DocumentElement;

                if (xr != null)
                {
                    // GetElementsByTagName searches all descendants, so Exam elements are found at
                    // any depth. Each Exam yields exactly one measurement, even when it has no
                    // usable points.
                    foreach (XmlElement xn in xr.GetElementsByTagName("Exam"))
                    {
                        var nidekOpdScan3Measurement = new NidekOpdScan3Measurement();

                        var exam = xn;
                        var odos = exam.GetAttribute("Eye");
                        // Matching is case-sensitive: "r", a missing attribute or any other value
                        // leaves Odos unset.
                        switch (odos)
                        {
                            case "R":
                                nidekOpdScan3Measurement.Odos = "OD";
                                break;

                            case "L":
                                nidekOpdScan3Measurement.Odos = "OS";
                                break;
                        }

                        foreach (XmlElement curvatureData in exam.GetElementsByTagName("CurvatureData"))
                        {
                            // Only the exact type string "Axial Anterior" is read; other curvature
                            // types in the same exam are ignored.
                            if (curvatureData.GetAttribute("type") == "Axial Anterior")
                            {
                                var dataPointEnumerator = curvatureData.GetElementsByTagName("DataPoint").GetEnumerator();
                                while (dataPointEnumerator != null && dataPointEnumerator.MoveNext())
                                {
                                    var dataPoint = (XmlElement)dataPointEnumerator.Current;
                                    // Item(0) takes the first match only, and a DataPoint lacking
                                    // either child is skipped rather than failing.
                                    var polar = (XmlElement)dataPoint?.GetElementsByTagName("Polar").Item(0);
                                    var height = (XmlElement)dataPoint?.GetElementsByTagName("Height").Item(0);
                                    if (polar != null && height != null)
                                    {
                                        var alpha = int.Parse(polar.GetAttribute("t"));
                                        var radius = XmlConvert.ToDouble(polar.GetAttribute("r"));
                                        var heightInmm = XmlConvert.ToDouble(height.InnerText);
                                        nidekOpdScan3Measurement.DataPoints.Add(
                                            new NidekOpdScan3DataPoint
                                            {
                                                Height = heightInmm,
                                                Radius = radius,
                                                Alpha = alpha
                                            });
                                    }
                                }
                            }
                        }
                        nidekOpdScan3Data.Measurements.Add(nidekOpdScan3Measurement);
                    }

                    stream.Close();
                }
            }

            return nidekOpdScan3Data;
        }

        protected ImportTopographicMeasurementClientModel GetClientData(NidekOpdScan3Data nidekOpdScan3Data)
        {
            return new ImportTopographicMeasurementClientModel
            {
                LastName = nidekOpdScan3Data.Client.LastName,
                FirstName = nidekOpdScan3Data.Client.FirstName,
                BirthDate = nidekOpdScan3Data.Client.BirthDate,
            };
        }

        /// <summary>
        /// Each measurement becomes its own model: Odos starting with "OD" means right and anything
        /// else left. All models share clientData and carry the import time as Performed.
        /// </summary>
        protected ImportTopographicMeasurementsModel GetMeasurementsData(NidekOpdScan3Data nidekOpdScan3Data, ImportTopographicMeasurementClientModel clientData)
        {
            var result = new ImportTopographicMeasurementsModel();

            foreach (var nidekOpdScan3Measurement in nidekOpdScan3Data.Measurements)
            {
                var isRight = nidekOpdScan3Measurement.Odos.ToUpper().StartsWith("OD");
                var performed = DateTime.Now;

                var cylindricalCoordinatesData = GetCylindricalCoordinatesData(nidekOpdScan3Measurement);

                var model = new ImportTopographicMeasurementModel
                {
                    Performed = performed,
                    TopographerModel = Model.ToString(),
                    TopographerName = Name,
                    ClientData = clientData,
                    CylindricalCoordinatesData = cylindricalCoordinatesData
                };

                if (isRight)
                {
                    result.RightMeasurements.Add(model);
                }
                else
                {
                    result.LeftMeasurements.Add(model);
                }
            }


            return result;
        }

        /// <summary>
        /// Converts degrees to radians, so t = 90 gives π/2, and keeps points whose values are not
        /// NaN and whose radius is below 5.5. There is no lower bound, so zero or negative radii
        /// and heights are kept.
        /// </summary>
        private IList<CylindricalCoordinateDataModel> GetCylindricalCoordinatesData(NidekOpdScan3Measurement nidekOpdScan3Measurement)
        {
            var result = new List<CylindricalCoordinateDataModel>();

            var maxHeightMm = -999.0;

            foreach (var item in nidekOpdScan3Measurement.DataPoints)
            {
                var heightMm = item.Height;
                var radiusMm = item.Radius;
                var alphaRad = item.Alpha / 360.0 * Math.PI * 2.0;

                if (!double.IsNaN(heightMm) && !double.IsNaN(radiusMm) && !double.IsNaN(alphaRad) && radiusMm < 5.5)
                {
                    if (heightMm > maxHeightMm)
                    {
                        maxHeightMm = heightMm;
                    }


                    var cylindricalCoordinatesData = new CylindricalCoordinateDataModel
                    {
                        Angle = alphaRad,
                        Height = heightMm,
                        Radius = radiusMm
                    };

                    result.Add(cylindricalCoordinatesData);
                }
            }

            return result;
        }
    }
}
