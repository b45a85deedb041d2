/*
 * Reads a binary topography export: a 40-byte text header must contain one of two accepted
 * signature strings, then fixed-width patient, date and keratometry fields are read in order,
 * followed by a run of tagged map blocks until an end tag. Each block is a 4-byte text tag and a
 * skipped 4-byte integer, followed by 360 × 20 singles stored in Maps as a [meridian][ring] grid.
 * Distance blocks keep their raw values and update MaxDistance. Other blocks store magnitudes,
 * with near-zero samples replaced by NaN. All text fields go through ByteArrayToString, so their
 * decoding follows Encoding.Default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Elvira.LorveRen.PresentationLayer.TopoService.ShinNippon
{
    public class ShinNipponDatFile
    {
        /// <summary>
        /// Key of Maps; a block whose tag is not recognised is stored under Unknown.
        /// </summary>
        public enum TopoMapTypeEnum
        {
            Unknown = 0,
            ZHeights = 1,
            AxialRadius = 2,
            TangentialRadius = 3,
            RefractivePower = 4,
            DistanceFromAxis = 5
        }

        public DateTime Date { get; protected set; }
        public string PatientName { get; protected set; }
        public bool Right { get; protected set; }
        public string Comments { get; protected set; }
        public float SimK1 { get; protected set; }
        public int SimK1Ang { get; protected set; }
        public float SimK1E { get; protected set; }
        public float SimK2 { get; protected set; }
        public int SimK2Ang { get; protected set; }
        public float SimK2E { get; protected set; }

        /// <summary>
        /// Largest sample of the most recent DistanceFromAxis block; it stays 0 when the file has
        /// no such block.
        /// </summary>
        public double MaxDistance { get; protected set; }

        /// <summary>
        /// Grid dimensions of every map; the read loops in AddMap use the literals 360 and 20,
        /// which must stay equal to these.
        /// </summary>
        public const int NoOfRings = 20;
        public const int NoOfMeridians = 360;

        /// <summary>
        /// Each value is indexed [meridian 0..359][ring 0..19].
        /// </summary>
        public Dictionary<TopoMapTypeEnum, double[][]> Maps { get; protected set; }

        public ShinNipponDatFile(string filename)
        {
            ReadFile(filename);
        }

        private void ReadFile(string filename)
        {
            // FileShare.ReadWrite lets the file be opened even while another process still has it
            // open for writing.
            using (BinaryReader reader = new BinaryReader(File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                // Contains rather than equality is used, so the signature may sit anywhere in the
                // 40 bytes, with padding around it.
                string header = (ByteArrayToString(reader.ReadBytes(40)));
                if (!header.Contains("KTech20 Numerical Information File 2.0") && !header.Contains("Rexxam Numerical Information file 1.0"))
                    throw new InvalidOperationException("Not a valid Shin Nippon export file");

                reader.ReadByte(); //filler

                // The date is stored as an OLE Automation double, counting days from 30 December
                // 1899.
                Date = DateTime.FromOADate(reader.ReadDouble());
                PatientName = ByteArrayToString(reader.ReadBytes(50)).Trim();
                // Only the single character "R" marks the right eye; any other byte, including a
                // blank, yields Right = false.
                Right = ByteArrayToString(reader.ReadBytes(1)).Trim() == "R";
                Comments = ByteArrayToString(reader.ReadBytes(1024)).Trim();
                SimK1 = reader.ReadSingle();
                // The axis values are 16-bit integers on disk, widened to int.
                SimK1Ang = reader.ReadInt16();
                SimK1E = reader.ReadSingle();
                SimK2 = reader.ReadSingle();
                SimK2Ang = reader.ReadInt16();
                SimK2E = reader.ReadSingle();

                Maps = new Dictionary<TopoMapTypeEnum, double[][]>();

                var hasMoreData = true;
                // The loop ends only when AddMap meets the end tag; if the stream ends before
                // that, the BinaryReader reads throw EndOfStreamException.
                while (hasMoreData)
                {
                     hasMoreData = AddMap(reader);
                }
            }
        }

        private bool AddMap(BinaryReader reader)
        {
            // The tag is 4 bytes of text, followed by an int32 that is read only to advance the
            // stream.
            var header = ByteArrayToString(reader.ReadBytes(4));
            // ReSharper disable once UnusedVariable
            var zero = reader.ReadInt32();

            TopoMapTypeEnum mapType = TopoMapTypeEnum.Unknown;
            switch (header)
            {
                case "HGHS":
                    mapType = TopoMapTypeEnum.ZHeights;
                    break;
                case "RAXL":
                    mapType = TopoMapTypeEnum.AxialRadius;
                    break;
                case "RTAN":
                    mapType = TopoMapTypeEnum.TangentialRadius;
                    break;
                case "PREF":
                    mapType = TopoMapTypeEnum.RefractivePower;
                    break;
                case "DCEN":
                    mapType = TopoMapTypeEnum.DistanceFromAxis;
                    break;
                // Returns before any grid data is read, because the end tag carries no payload.
                case "ENDF":
                    return false;
            }

            double[][] map = InitDoubleArray(NoOfMeridians, NoOfRings);
            if (mapType == TopoMapTypeEnum.DistanceFromAxis)
            {
                // Starting at MinValue makes the first sample the initial maximum, so negative
                // distances are handled too.
                this.MaxDistance = double.MinValue;
                for (int i = 0; i < 360; i++)
                {
                    for (int j = 0; j < 20; j++)
                    {
                        map[i][j] = reader.ReadSingle();
                        if (this.MaxDistance < map[i][j])
                        {
                            this.MaxDistance = map[i][j];
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < 360; i++)
                {
                    for (int j = 0; j < 20; j++)
                    {
                        float raw = reader.ReadSingle();
                        // A magnitude below 0.001 counts as no data. For example, -7.8 is stored
                        // as 7.8, while 0.0004 becomes NaN.
                        map[i][j] = Math.Abs(raw) < 0.001 ? double.NaN : Math.Abs(raw);
                    }
                }
            }

            // Indexer assignment, so a repeated tag replaces the earlier grid rather than
            // throwing.
            this.Maps[mapType] = map;
            return true;
        }

        public static string ByteArrayToString(byte[] input)
        {
            // On .NET Framework, Encoding.Default is the machine's ANSI code page, so the decoded
            // text depends on system settings. NUL padding and whitespace are trimmed.
            return Encoding.Default.GetString(input).TrimEnd('\0').Trim();
        }

        /// <summary>
        /// Builds a jagged, zero-filled rows × columns array. AddMap calls it as meridians × rings.
        /// </summary>
        public static double[][] InitDoubleArray(int rows, int columns)
        {
            double[][] mapArray = new double[rows][];

            for (int i = 0; i < rows; i++)
            {
                mapArray[i] = new double[columns];
            }

            return mapArray;
        }
    }
}
