/*
 * Reads a fixed-layout binary main file whose 13-byte header carries a version byte. Only versions
 * accepted by IsTopcon7000 (128, 129) or IsTopcon8100 (144–146) are read further, and the version
 * alone selects every absolute offset used. For those versions it reads an info block, then a
 * refraction and a keratometer record per eye when the eye's status bits are set, then a presence
 * byte per eye. Each record is read into a byte buffer, marshalled through ToStruct into a packed
 * struct of single-byte char arrays, and then parsed as invariant-culture numbers. Version must be
 * set before any Get* or IsEyePresent call. The static IsRightEye decides the eye by comparing a
 * numbered file with its neighbours.
 */
using System;
using System.IO;
using System.Xml;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topcon
{
    public class KrpMainFile
    {
        public enum ImportTypeEnum
        {
            ImportRightOnly = 0,
            ImportLeftOnly = 1,
            ImportAll = 2
        }

        /// <summary>
        /// Parsed refraction. A field stays 0 when its text is blank.
        /// </summary>
        public class RefractionStruct
        {
            public double Spherical;
            public double Cylindric;
            public int Axis;
        }

        /// <summary>
        /// Parsed keratometry. A field is 0 when its text is not a valid number.
        /// </summary>
        public class KeratometerStruct
        {
            public double Rad1;
            public double Diop1;
            public int Axis1;

            public double Rad2;
            public double Diop2;
            public int Axis2;

            public double RadAverage;
            public double Cyl;
            public int Axis;
        }

        /// <summary>
        /// With the default ANSI marshalling each char is one byte: 10 name bytes plus the version
        /// and two status bytes make 13. In the status bytes, bit 0x01 flags refraction data and
        /// bit 0x02 keratometer data.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 13, Pack = 1)]
        // ReSharper disable once FieldCanBeMadeReadOnly.Local
        private struct VersionStruct
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 10)]
            public Char[] Name;
            public byte Version;
            public byte StatusRight;
            public byte StatusLeft;
        }

        /// <summary>
        /// 19 + 1 + 4 + 1 + 4 + 1 + 5 + 1 = 36 bytes. The private bytes only consume separators and
        /// the line end.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 36, Pack = 1)]
        // ReSharper disable once FieldCanBeMadeReadOnly.Local
        private struct InfoStruct
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 19)]
            public Char[] Date;
            private byte Sp;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
            public Char[] SerialNumber;
            private byte Sp1;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
            public Char[] PdValue;
            private byte Sp2;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5)]
            public Char[] VdValue;
            private byte Cr;
        }

        /// <summary>
        /// 6 + 6 + 3 + 1 = 16 bytes, matching RefractionStructSize.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16, Pack = 1)]
        private struct MarshallRefractionStruct
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 6)]
            public Char[] Spherical;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 6)]
            public Char[] Cylindric;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
            public Char[] Axis;
            private byte Cr;
        }

        /// <summary>
        /// 5 + 5 + 3 + 5 + 5 + 3 + 5 + 6 + 3 + 1 = 41 bytes, matching KeratometerStructSize.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 41, Pack = 1)]
        private struct MarshallKeratometerStruct
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5)]
            public Char[] Rad1;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5)]
            public Char[] Diop1;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
            public Char[] Axis1;

            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5)]
            public Char[] Rad2;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5)]
            public Char[] Diop2;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
            public Char[] Axis2;

            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5)]
            public Char[] RadAverage;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 6)]
            public Char[] Cyl;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
            public Char[] Axis;

            private byte Cr;
        }

        public String[] ErrorMessages {get; set;}

        /// <summary>
        /// Added to 16 to locate the left presence byte: 16 + 4334 = 4350 for versions 128/129, and
        /// 16 + 7214 = 7230 for versions 144–146.
        /// </summary>
        private const int MeasureDataOffsetV8 = 4334;
        private const int MeasureDataOffsetV9 = 7214;
        /// <summary>
        /// Distance from a right-eye record to the matching left-eye record: 158 for versions
        /// 128–145, and 174 for version 146.
        /// </summary>
        private const int IncrV8xV90 = 158;
        private const int IncrV92 = 174;
        /// <summary>
        /// These sizes must equal the StructLayout Size values, because each buffer is marshalled
        /// whole.
        /// </summary>
        private const int VersionStructSize = 13;
        private const int InfoStructSize = 36;
        private const int RefractionStructSize = 16;
        private const int KeratometerStructSize = 41;
        /// <summary>
        /// Set even for unsupported versions; the measurement properties then stay null and the
        /// presence flags false.
        /// </summary>
        public int Version {get; set;}
        public Boolean RightCorneaMapPresent { get; set; }
        public Boolean LeftCorneaMapPresent {get; set;}

        public RefractionStruct RightRefraction {get; set;}
        public RefractionStruct LeftRefraction{get; set;}

        public KeratometerStruct RightKeratometer {get; set;}
        public KeratometerStruct LeftKeratometer{get; set;}

        /// <summary>
        /// The info block is read but not exposed.
        /// </summary>
        private InfoStruct Title {get; set;}

        public String Filename {get; set;}

        public KrpMainFile(string fileName)
        {
            Filename = fileName;
            ReadFile();
        }

        private void ReadFile()
        {
            using (FileStream inputStream = FileHelper.ReadFile(Filename, 10))
            {
                // The stream is freshly opened, so the header is read from byte 0.
                VersionStruct hVersion = GetVersionStruct(inputStream);
                Version = hVersion.Version;

                // Check version
                if (!IsTopcon7000(Version) && !IsTopcon8100(Version))
                    return;

                // Reached only for supported versions, which guarantees that the Get* switches
                // below do not throw.
                Title = GetTitleStruct(inputStream);
                // Each Get* seeks to an absolute offset, so the right-then-left order does not
                // affect where the records are read.
                ReadMeasurement(inputStream, true, hVersion.StatusRight);
                ReadMeasurement(inputStream, false, hVersion.StatusLeft);

                RightCorneaMapPresent = IsEyePresent(inputStream, true);
                LeftCorneaMapPresent = IsEyePresent(inputStream, false);
            }
        }

        /// <summary>
        /// When a status bit is clear the matching property is never assigned and stays null. For
        /// example, status 3 reads both records and status 2 only the keratometer.
        /// </summary>
        private void ReadMeasurement(Stream stream, bool right, byte status)
        {
            if (ContainsRefractionData(status) )
            {
                var refraction = GetRefractionStruct(stream, right);
                if (right)
                    RightRefraction = ToRefractionStruct(refraction);
                else
                    LeftRefraction = ToRefractionStruct(refraction);
            }

            if (ContainsKeratometerData(status))
            {
                var keratometer = GetKeratometerStruct(stream, right);
                if (right)
                    RightKeratometer = ToKeratometerStruct(keratometer);
                else
                    LeftKeratometer = ToKeratometerStruct(keratometer);
            }
        }

        private VersionStruct GetVersionStruct(Stream stream)
        {
            byte[] vbuffer = new byte[VersionStructSize];
            // Stream.Read may return fewer bytes near the end of the file; the unread part of the
            // buffer then stays zero.
            stream.Read(vbuffer, 0, VersionStructSize);

            return vbuffer.ToStruct<VersionStruct>();
        }

        /// <summary>
        /// The info block ends exactly where the right refraction record starts: 8684 + 36 = 8720,
        /// and 14444 + 36 = 14480.
        /// </summary>
        private InfoStruct GetTitleStruct(Stream stream)
        {
            int titleOffset;
            if (IsTopcon7000(Version))
                titleOffset = 8684;
            else
                titleOffset = 14444;
            byte[] tbuffer = new byte[InfoStructSize];
            stream.Seek(titleOffset, SeekOrigin.Begin);
            stream.Read(tbuffer, 0, InfoStructSize);

            return tbuffer.ToStruct<InfoStruct>();
        }

        /// <summary>
        /// Offset examples: version 128, left eye: 8720 + 158 = 8878. Version 146, left eye: 14480
        /// + 174 = 14654. Version 145 keeps the increment of the versions before 146 (IncrV8xV90).
        /// </summary>
        private MarshallRefractionStruct GetRefractionStruct(Stream stream, Boolean right)
        {
            int keratometerOffset;
            switch (Version)
            {
                case 128:
                case 129:
                    keratometerOffset = 8720 + (right ? 0 : IncrV8xV90);
                    break;
                case 144:
                case 145:
                    keratometerOffset = 14480 + (right ? 0 : IncrV8xV90);
                    break;
                case 146:
                    keratometerOffset = 14480 + (right ? 0 : IncrV92);
                    break;
                // Unreachable from ReadFile, which filters versions first, but reachable if
                // Version is changed from outside.
                default:
                    throw new InvalidOperationException("GetRefractionStruct: Wrong version " + Version.ToString());
            }
            byte[] ahbuffer = new byte[RefractionStructSize];
            stream.Seek(keratometerOffset, SeekOrigin.Begin);
            stream.Read(ahbuffer, 0, RefractionStructSize);

            return ahbuffer.ToStruct<MarshallRefractionStruct>();
        }

        /// <summary>
        /// Each keratometer record follows its refraction record by 16 bytes (8736 = 8720 + 16,
        /// 14496 = 14480 + 16). The left record adds the same increment, for example 14496 + 174 =
        /// 14670 for version 146.
        /// </summary>
        private MarshallKeratometerStruct GetKeratometerStruct(Stream stream, Boolean right)
        {
            int keratometerOffset;
            switch (Version)
            {
                case 128:
                case 129:
                    keratometerOffset = 8736 + (right ? 0 : IncrV8xV90);
                    break;
                case 144:
                case 145:
                    keratometerOffset = 14496 + (right ? 0 : IncrV8xV90);
                    break;
                case 146:
                    keratometerOffset = 14496 + (right ? 0 : IncrV92);
                    break;
                default:
                    throw new InvalidOperationException("GetRefractionStruct: Wrong version " + Version.ToString());
            }
            byte[] ahbuffer = new byte[KeratometerStructSize];
            stream.Seek(keratometerOffset, SeekOrigin.Begin);
            stream.Read(ahbuffer, 0, KeratometerStructSize);

            return ahbuffer.ToStruct<MarshallKeratometerStruct>();
        }

        /// <summary>
        /// Reads a single byte, at 16 for the right eye, and moves the stream position. True only
        /// when that byte is 1; ReadByte returns -1 at end of stream, which gives false.
        /// </summary>
        public bool IsEyePresent(Stream stream, Boolean right)
        {
            int measureDataOffset;
            switch (Version)
            {
                case 128:
                case 129:
                    measureDataOffset = RefractionStructSize + (right ? 0 : MeasureDataOffsetV8);
                    break;
                case 144:
                case 145:
                case 146:
                    measureDataOffset = RefractionStructSize + (right ? 0 : MeasureDataOffsetV9);
                    break;
                default:
                    throw new InvalidOperationException("IsCorneaPresent: Wrong version " + Version.ToString());
            }

            stream.Seek(measureDataOffset, SeekOrigin.Begin);
            return stream.ReadByte() == 1;
        }

        /// <summary>
        /// The static overloads test a given version, while the instance overloads below test the
        /// Version property.
        /// </summary>
        public static bool IsTopcon7000(int version)
        {
            return (version == 128 || version == 129);
        }

        public static bool IsTopcon8100(int version)
        {
            return (version == 144 || version == 145 || version == 146);
        }

        public bool IsTopcon7000()
        {
            return (Version == 128 || Version == 129);
        }

        public bool IsTopcon8100()
        {
            return (Version == 144 || Version == 145 || Version == 146);
        }

        /// <summary>
        /// Removes every "kp" from the name without extension and parses the remainder. For
        /// example, kp000123.kp gives 123, so kp000124.kp and kp000122.kp are compared in
        /// dataFolder. An identical next file means left and takes precedence; an identical
        /// previous file means right; neither throws. A name with other characters makes
        /// Convert.ToInt32 throw FormatException.
        /// </summary>
        public static bool IsRightEye(string dataFolder, string fileName)
        {
            int number = Convert.ToInt32((Path.GetFileNameWithoutExtension(fileName) ?? string.Empty).Replace("kp", ""));
            var nextFile = Path.Combine(dataFolder, string.Format("kp{0:D6}.kp", number+1));
            var previousFile = Path.Combine(dataFolder, string.Format("kp{0:D6}.kp", number-1));

            if (File.Exists(nextFile) && IsSameFile(fileName, nextFile))
                return false;
            if (File.Exists(previousFile) && IsSameFile(fileName, previousFile))
                return true;

            throw new InvalidDataException("KRP32: Failed to determine left/right");
        }

        /// <summary>
        /// Equal path strings count as the same without opening the files. Otherwise the lengths
        /// are compared first, then the bytes one by one until a mismatch or until both reach -1,
        /// the end marker.
        /// </summary>
        private static bool IsSameFile(string file1, string file2)
        {
            if (file1 == file2)
                return true;

            using (FileStream fsA = FileHelper.ReadFile(file1, 10))
            {
                using (FileStream fsB = FileHelper.ReadFile(file2, 10))
                {
                    if (fsA.Length != fsB.Length) 
                        return false;

                    int byte1;
                    int byte2;

                    do {
                        // Read one byte from each file.
                        byte1 = fsA.ReadByte();
                        byte2 = fsB.ReadByte();
                    } while ((byte1 == byte2) && (byte1 != -1));

                    // Zero only when the loop stopped at the common end of both files (-1 on both
                    // sides).
                    return ((byte1 - byte2) == 0);
                }
            }
        }

        /// <summary>
        /// Bit 0x01 of the eye's status byte.
        /// </summary>
        private bool ContainsRefractionData(int status)
        {
            return ((status & 0x01) != 0);
        }

        /// <summary>
        /// Bit 0x02 of the eye's status byte.
        /// </summary>
        private bool ContainsKeratometerData(int status)
        {
            return ((status & 0x02) != 0);
        }

        /// <summary>
        /// Each field is parsed on its own after RemoveSpaces, so one malformed field becomes 0
        /// without affecting the others. Only FormatException is caught.
        /// </summary>
        private static KeratometerStruct ToKeratometerStruct(MarshallKeratometerStruct keratometer)
        {
            // The lengths match the SizeConst values, so the marshalled arrays are always long
            // enough.
            string rad1 = new string(keratometer.Rad1, 0, 5);
            string diop1 = new string(keratometer.Diop1, 0, 5);
            string axis1 = new string(keratometer.Axis1, 0, 3);

            string rad2 = new string(keratometer.Rad2, 0, 5);
            string diop2 = new string(keratometer.Diop2, 0, 5);
            string axis2 = new string(keratometer.Axis2, 0, 3);

            string radAverage = new string(keratometer.RadAverage, 0, 5);
            string cyl = new string(keratometer.Cyl, 0, 6);
            string axis = new string(keratometer.Axis, 0, 3);

            var result = new KeratometerStruct();

            try
            {
                result.Rad1 = XmlConvert.ToDouble(rad1.RemoveSpaces());
            }
            catch (FormatException)
            {
                result.Rad1 = 0.0;
            }
            try
            {
                result.Diop1 = XmlConvert.ToDouble(diop1.RemoveSpaces());
            }
            catch (FormatException)
            {
                result.Diop1 = 0.0;
            }
            try
            {
                result.Axis1 = XmlConvert.ToInt32(axis1.RemoveSpaces());
            }
            catch (FormatException)
            {
                result.Axis1 = 0;
            }

            try
            {
                result.Rad2 = XmlConvert.ToDouble(rad2.RemoveSpaces());
            }
            catch (FormatException)
            {
                result.Rad2 = 0.0;
            }
            try
            {
                result.Diop2 = XmlConvert.ToDouble(diop2.RemoveSpaces());
            }
            catch (FormatException)
            {
                result.Diop2 = 0.0;
            }
            try
            {
                result.Axis2 = XmlConvert.ToInt32(axis2.RemoveSpaces());
            }
            catch (FormatException)
            {
                result.Axis2 = 0;
            }

            try
            {
                result.RadAverage = XmlConvert.ToDouble(radAverage.RemoveSpaces());
            }
            catch (FormatException)
            {
                result.RadAverage = 0.0;
            }
            try
            {
                result.Cyl = XmlConvert.ToDouble(cyl.RemoveSpaces());
            }
            catch (FormatException)
            {
                result.Cyl = 0.0;
            }
            try
            {
                result.Axis = XmlConvert.ToInt32(axis.RemoveSpaces());
            }
            catch (FormatException)
            {
                result.Axis = 0;
            }

            return result;
        }

        /// <summary>
        /// Fields are trimmed and parsed only when non-empty, so blank fields stay 0. Unlike
        /// ToKeratometerStruct, a FormatException propagates out of ReadFile. For example, " -1.25"
        /// gives -1.25.
        /// </summary>
        private static RefractionStruct ToRefractionStruct(MarshallRefractionStruct refraction)
        {
            string spherical = new string(refraction.Spherical, 0, 6).Trim();
            string cylindric = new string(refraction.Cylindric, 0, 6).Trim();
            string axis = new string(refraction.Axis, 0, 3).Trim();

            var result = new RefractionStruct();

            if (!string.IsNullOrEmpty(spherical))
            {
                result.Spherical = XmlConvert.ToDouble(spherical.RemoveSpaces());
            }
            if (!string.IsNullOrEmpty(cylindric))
            {
                result.Cylindric = XmlConvert.ToDouble(cylindric.RemoveSpaces());
            }
            if (!string.IsNullOrEmpty(axis))
            {
                result.Axis = XmlConvert.ToInt32(axis.RemoveSpaces());
            }

            return result;
        }
    }
}
