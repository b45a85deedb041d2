/*
 * Parses a comma-separated index file line by line, filling patient and exam fields, per-eye
 * keratometry values and the paths of the map and image files it lists. The first field of each
 * line is a bracketed tag that decides which property the line fills, and the field count further
 * restricts which tags are looked at. Later lines with the same tag overwrite earlier values. File
 * names from [FILE] lines are combined with the directory of the index file. The constructor does
 * all the parsing, so read and format errors surface there.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Tomey
{
    public class Rt7000CsvFile
    {
        public enum ImportedTypeEnum
        {
            Topo = 0,
            Other = 1
        }

        /// <summary>
        /// Paths and keratometry for one eye; the numeric fields stay 0 when their tag lines are
        /// absent.
        /// </summary>
        public class EyeSide
        {
            public string HeightMap { get; set; }
            public string DistanceMap { get; set; }
            public double RadiusFlat { get; set; }
            public double RadiusSteep { get; set; }
            public int AxisFlat { get; set; }
            public int AxisSteep { get; set; }
        }

        private string _fileName;

        public ImportedTypeEnum ImportType { get; protected set; }
        public string JpgImage { get; protected set; }
        public EyeSide RightEye { get; protected set; }
        public EyeSide LeftEye { get; protected set; }
        public string PatientId { get; protected set; }
        public string LastName { get; protected set; }
        public string BirthDate { get; protected set; }
        public string ExamDate { get; protected set; }
        public string ExamTime { get; protected set; }


        /// <summary>
        /// True only when both map paths were listed; whether the files exist on disk is not
        /// checked.
        /// </summary>
        public Boolean IsRightPresent
        {
            get { return RightEye.DistanceMap != null && RightEye.HeightMap != null; }
        }
        public Boolean IsLeftPresent
        {
            get { return LeftEye.DistanceMap != null && LeftEye.HeightMap != null; }
        }
        
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }


        public Rt7000CsvFile(string fileName)
        {
            _fileName = fileName;

            RightEye = new EyeSide();
            LeftEye = new EyeSide();
            // Topo only once a topography tag line is read.
            ImportType = ImportedTypeEnum.Other;

            Load();
        }

        private void Load()
        {
            var lines = FileHelper.ReadAllLines(_fileName, 10);
            foreach (var line in lines)
            {
                // Splits on every comma, so a field cannot itself contain a comma.
                string[] values = line.Split(new[] { ',' });
                // [FILE] and [FM_IF] lines need at least three fields, because the third field
                // (values[2]) is the map code.
                if (values.Count() >= 3)
                {
                    // Any file name that contains ".jpg" anywhere is taken as the image; a later
                    // match replaces an earlier one.
                    if (values[0] == "[FILE]" && values[1].Contains(".jpg"))
                    {
                        JpgImage = Path.Combine(Path.GetDirectoryName(_fileName), 
                            values[1]);
                    }
                    if (values[0] == "[FM_IF]")
                    {
                        ImportType = ImportedTypeEnum.Topo;
                    }

                    // right
                    if (values[0] == "[FILE]" && values[2] == "RXRM")
                    {
                        RightEye.DistanceMap = Path.Combine(Path.GetDirectoryName(_fileName),
                            values[1]);
                    }
                    if (values[0] == "[FILE]" && values[2] == "RXHM")
                    {
                        RightEye.HeightMap = Path.Combine(Path.GetDirectoryName(_fileName),
                            values[1]);
                    }
                    
                    // left
                    if (values[0] == "[FILE]" && values[2] == "LXRM")
                    {
                        LeftEye.DistanceMap = Path.Combine(Path.GetDirectoryName(_fileName),
                            values[1]);
                    }
                    if (values[0] == "[FILE]" && values[2] == "LXHM")
                    {
                        LeftEye.HeightMap = Path.Combine(Path.GetDirectoryName(_fileName),
                            values[1]);
                    }
                }

                // Keratometry lines must have exactly four fields: the second is the radius and
                // the fourth the axis, while the third is ignored. XmlConvert parses with the
                // invariant culture and throws FormatException on bad text, and that exception is
                // not caught here.
                if (values.Count() == 4)
                {
                    // right
                    if (values[0] == "[TK1_R]")
                    {
                        RightEye.RadiusFlat = XmlConvert.ToDouble(values[1].Replace(',', '.'));
                        RightEye.AxisFlat = XmlConvert.ToInt32(values[3].Replace(',', '.'));
                    }
                    if (values[0] == "[TK2_R]")
                    {
                        RightEye.RadiusSteep = XmlConvert.ToDouble(values[1].Replace(',', '.'));
                        RightEye.AxisSteep = XmlConvert.ToInt32(values[3].Replace(',', '.'));
                    }

                    // left
                    if (values[0] == "[TK1_L]")
                    {
                        LeftEye.RadiusFlat = XmlConvert.ToDouble(values[1].Replace(',', '.'));
                        LeftEye.AxisFlat = XmlConvert.ToInt32(values[3].Replace(',', '.'));
                    }
                    if (values[0] == "[TK2_L]")
                    {
                        LeftEye.RadiusSteep = XmlConvert.ToDouble(values[1].Replace(',', '.'));
                        LeftEye.AxisSteep = XmlConvert.ToInt32(values[3].Replace(',', '.'));
                    }
                }

                // The "No ID" placeholder leaves PatientId null.
                if (values[0] == "[PT_ID]" && values.Count() == 2 && values[1] != "No ID")
                {
                    PatientId = values[1];
                }
                // Requires exactly two fields, so a name split by a comma leaves LastName unset.
                if (values[0] == "[PT_NM]" && values.Count() == 2)
                {
                    LastName = values[1];
                }
                // Date and time values are kept as trimmed text; no parsing is done.
                if (values[0] == "[PT_BIRTH]")
                {
                    BirthDate = values[1].Trim();
                }
                if (values[0] == "[ST_DT]")
                {
                    ExamDate = values[1].Trim();
                }
                if (values[0] == "[ST_TM]")
                {
                    ExamTime = values[1].Trim();
                }
            }
        }
    }
    
}
