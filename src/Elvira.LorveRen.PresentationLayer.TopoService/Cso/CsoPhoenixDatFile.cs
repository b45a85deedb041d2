/*
 * Parses a binary file of tagged elements into patient, refraction, keratometry and three
 * per-meridian map properties, all filled in by the constructor. ReadStream pulls elements one at
 * a time through ReadNextElement and passes each to ProcessElement. ProcessElement assigns known
 * tags to properties and ignores the rest. For sequence tags it parses the element's payload as a
 * nested stream, passing the element down as parent so that inner tags can be told apart by their
 * ancestors. Map tags are decoded with ring and meridian counts read earlier in the same file.
 */
using Elvira.LorveRen.PresentationLayer.TopoService.Utils;
using System;
using System.IO;
namespace Elvira.LorveRen.PresentationLayer.TopoService.Cso
{
    public class CsoPhoenixDatFile
    {
        public string CsoPhoenixVersion { get; set; }
        public string ClientId { get; set; }
        public string ClientLastname { get; set; }
        public string ClientFirstname { get; set; }
        public DateTime ClientBirthDate { get; set; }
        public bool Right { get; set; }
        public int NumberOfRings { get; set; }
        public int NumberOfMeridians { get; set; }
        public double Distance { get; set; }
        public double RefractionSphere { get; set; }
        public double RefractionCylinder { get; set; }
        public int RefractionAxis { get; set; }
        public double RefractionVertex { get; set; }
        public double PupilDiameter { get; set; }
        public double LimbusDiameter { get; set; }
        public double RadiusFlat { get; set; }
        public double KeratometricPowerFlat { get; set; }
        public int KeratometricAxisFlat { get; set; }
        public double RadiusSteep { get; set; }
        public double KeratometricPowerSteep { get; set; }
        public int KeratometricAxisSteep { get; set; }

        public double[][] HeightMap { get; set; }
        public double[][] AxialCurvatureMap { get; set; }
        public double[][] TangentialCurvatureMap { get; set; }

        public string AcquisitionDevice { get; set; }
        public DateTime StudyDate { get; set; }
        /// <summary>
        /// Refraction values start as NaN and the axis as 0, so a file without those elements
        /// leaves them recognisably unset; every other property keeps its type default. Parsing
        /// happens here, so an invalid file makes construction throw.
        /// </summary>
        public CsoPhoenixDatFile(string filename)
        {
            this.RefractionSphere = Double.NaN;
            this.RefractionCylinder = Double.NaN;
            this.RefractionAxis = 0;
            this.RefractionVertex = Double.NaN;
            ReadFile(filename);
        }
        private void ReadFile(string filename)
        {
            // The using block disposes the stream even when parsing throws. The top level is read
            // as a flat run of elements with no parent and no start marker.
            using (FileStream stream = FileHelper.ReadFile(filename, 10))
            {
                ReadStream(stream, null, false);
                stream.Close();
            }
        }
        /// <summary>
        /// Holds one parsed element: its tag, declared length, raw payload and enclosing sequence
        /// element, which is null at top level.
        /// </summary>
        private class DicomElement
        {
            public int Tag { get; set; }
            public int Length { get; set; }
            public byte[] Data { get; set; }
            public DicomElement Parent { get; set; }
            /// <summary>
            /// Length 0 gives 0 and length 2 reads a 16-bit value; any other length reads the first
            /// four bytes as a 32-bit value, so a 1- or 3-byte payload throws.
            /// </summary>
            public int DataToInt() { if (Length == 0) { return 0; } if (Length == 2) { return BitConverter.ToInt16(Data, 0); } else { return BitConverter.ToInt32(Data, 0); } }
            public string DataToString() { return System.Text.Encoding.UTF8.GetString(Data).Trim(); }
            /// <summary>
            /// Reads the first four bytes as a single-precision float and widens it to double; an
            /// empty payload gives 0.
            /// </summary>
            public double DataToDouble() { if (Length == 0) { return 0; } return BitConverter.ToSingle(Data, 0); }
            /// <summary>
            /// Expects trimmed text that begins with a four-digit year, then a two-digit month and
            /// a two-digit day; shorter or non-numeric text throws, and any characters after the
            /// eighth are ignored.
            /// </summary>
            public DateTime DataToDateTime()
            {
                string s = DataToString();
                string year = s.Substring(0, 4);
                string month = s.Substring(4, 2);
                string day = s.Substring(6, 2);
                return new DateTime(int.Parse(year), int.Parse(month), int.Parse(day));
            }
        }
        /// <summary>
        /// Parses the payload as its own stream with this element as parent, requiring the start
        /// marker first.
        /// </summary>
        private void ReadDynamicSequenceElement(DicomElement parent)
        {
            ReadStream(new MemoryStream(parent.Data), parent, true);
        }
        private void ReadStaticSequenceElement(DicomElement parent)
        {
            ReadStream(new MemoryStream(parent.Data), parent, false);
        }
        private void ReadStream(Stream stream, DicomElement parent, bool dynamicSequence)
        {
            // A dynamic sequence payload must begin with a fixed four-byte marker, otherwise
            // parsing throws. The next four bytes are read and discarded, so the first element
            // starts at offset 8.
            if (dynamicSequence)
            {
                BinaryReader reader = new BinaryReader(stream);
                if (reader.ReadUInt32() != 0xe000fffe)
                    throw new InvalidOperationException("Error while reading DICOM file. StartOfSequence expected");
                reader.ReadUInt32();
            }
            DicomElement element;
            // Each element is processed before the next one is read, so values set earlier are
            // already visible when later tags arrive; the loop stops once ReadNextElement reports
            // the end of the stream.
            do
            {
                element = ReadNextElement(stream, parent);
                if (element != null)
                    ProcessElement(element);
            } while (element != null);
        }
        private DicomElement ReadNextElement(Stream stream, DicomElement parent)
        {
            DicomElement element = new DicomElement()
            {
                Parent = parent
            };
            BinaryReader reader = new BinaryReader(stream);
            // At the end of the stream the current sequence ends; a tag and length are read only
            // when at least one more byte remains.
            if (reader.PeekChar() == -1)
            {
                return null;
            }
            // An element is a four-byte tag, a four-byte length and then that many payload bytes.
            element.Tag = reader.ReadInt32();
            element.Length = reader.ReadInt32();
            // Any length above 100000 bytes aborts the whole import.
            if (element.Length > 100000)
            {
                throw new Exception("Topographer/CsoPhoenix/ImportException");
            }
            element.Data = reader.ReadBytes(element.Length);
            return element;
        }
        private void ProcessElement(DicomElement element)
        {
            // Unlisted tags fall through and are ignored, and a repeated tag overwrites the
            // earlier value.
            switch (element.Tag)
            {
                case 196643:
                    NumberOfMeridians = element.DataToInt();
                    break;
                case 131107:
                    NumberOfRings = element.DataToInt();
                    break;
                case 1507363:
                    AcquisitionDevice = element.DataToString();
                    break;
                case 2097168:
                    ClientId = element.DataToString();
                    break;
                case 458786:
                    RefractionSphere = element.DataToDouble();
                    break;
                case 524322:
                    RefractionCylinder = element.DataToDouble();
                    break;
                case 589858:
                    RefractionAxis = element.DataToInt();
                    break;
                case 327714:
                    RefractionVertex = element.DataToDouble();
                    break;
                case 4456518:
                    PupilDiameter = element.DataToDouble();
                    break;
                case 4587590:
                    LimbusDiameter = element.DataToDouble();
                    break;
                case 1441827:
                    Distance = element.DataToDouble();
                    break;
                case 1114147:
                    ClientLastname = element.DataToString();
                    break;
                case 1179683:
                    ClientFirstname = element.DataToString();
                    break;
                case 3145744:
                    ClientBirthDate = element.DataToDateTime();
                    break;
                case 6291488:
                    // Only the text r, in either case and after trimming, marks the right side;
                    // any other value sets false.
                    Right = (element.DataToString().ToLower() == "r");
                    break;
                // Sequence tags recurse into their payload. These three expect the start marker;
                // the static sequence tags below do not.
                case 17825827:
                    ReadDynamicSequenceElement(element);
                    break;
                case 17891363:
                    ReadDynamicSequenceElement(element);
                    break;
                case 18874403:
                    ReadDynamicSequenceElement(element);
                    break;
                case 10027043:
                    ReadStaticSequenceElement(element);
                    break;
                case 2097160:
                    StudyDate = element.DataToDateTime();
                    break;
                case 7602246:
                    ReadStaticSequenceElement(element);
                    break;
                case 8388678:
                    ReadStaticSequenceElement(element);
                    break;

                // The same tag fills the flat or the steep value depending on which sequence
                // encloses it, and only when that sequence itself sits inside the 17825827
                // sequence. The grandparent is dereferenced here, so the tag is expected at least
                // two levels deep.
                case 7733318:
                    if (element.Parent.Parent.Tag == 17825827)
                    {
                        if (element.Parent.Tag == 8388678)
                        {
                            KeratometricPowerFlat = element.DataToDouble();
                        }
                        if (element.Parent.Tag == 7602246)
                        {
                            KeratometricPowerSteep = element.DataToDouble();
                        }
                    }
                    break;
                case 7667782:
                    if (element.Parent.Parent.Tag == 17825827)
                    {
                        if (element.Parent.Tag == 8388678)
                        {
                            RadiusFlat = element.DataToDouble();
                        }
                        if (element.Parent.Tag == 7602246)
                        {
                            RadiusSteep = element.DataToDouble();
                        }
                    }
                    break;
                case 7798854:
                    if (element.Parent.Parent.Tag == 17825827)
                    {
                        if (element.Parent.Tag == 8388678)
                        {
                            KeratometricAxisFlat = element.DataToInt();
                        }
                        if (element.Parent.Tag == 7602246)
                        {
                            KeratometricAxisSteep = element.DataToInt();
                        }
                    }
                    break;
                // Maps use the current NumberOfMeridians and NumberOfRings, so those tags must
                // appear earlier in the stream; if they are missing, the map comes out empty.
                case 34603043:
                    HeightMap = GetMap(element.Data);
                    break;
                case 35651619:
                    AxialCurvatureMap = GetMap(element.Data);
                    break;

                case 33554467:
                    TangentialCurvatureMap = GetMap(element.Data);
                    break;
                case 270532632:
                    CsoPhoenixVersion = element.DataToString();
                    break;
            }
        }
        private double[][] GetMap(byte[] data)
        {
            // The cast to long stops the size product from overflowing int. For example, 256
            // meridians by 32 rings needs 256 × 32 × 4 = 32768 bytes, and a shorter payload
            // throws; any extra trailing bytes are ignored.
            if (NumberOfMeridians < 0 || NumberOfRings < 0 ||
                (long)NumberOfMeridians * NumberOfRings * sizeof(float) > data.Length)
            {
                throw new Exception("Topographer/CsoPhoenix/ImportException");
            }
            Stream stream = new MemoryStream(data, false);
            BinaryReader reader = new BinaryReader(stream);
            // Rows are meridians and columns are rings. They are filled in storage order: all
            // rings of the first meridian, then all rings of the next.
            double[][] map = InitDoubleArray(NumberOfMeridians, NumberOfRings);
            for (int i = 0; i < NumberOfMeridians; i++)
            {
                for (int j = 0; j < NumberOfRings; j++)
                {
                    float val = reader.ReadSingle();
                    // A value within 0.1 of float.MinValue marks a point without data and becomes
                    // NaN.
                    if (Math.Abs(val - float.MinValue) < 0.1)
                    {
                        map[i][j] = Double.NaN;
                    }
                    else
                    {
                        // Negative values are imported as absolute values
                        map[i][j] = Math.Abs(val);
                    }
                }
            }
            return map;
        }
        /// <summary>
        /// Builds a jagged array whose rows are separate zero-filled arrays of the given column
        /// count; zero rows gives an empty outer array.
        /// </summary>
        public static double[][] InitDoubleArray(int rows, int columns)
        {
            double[][] arr = new double[rows][];
            for (int i = 0; i < rows; i++)
            {
                arr[i] = new double[columns];
            }
            return arr;
        }
    }
}
