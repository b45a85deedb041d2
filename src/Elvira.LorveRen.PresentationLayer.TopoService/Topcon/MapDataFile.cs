/*
 * Loads one map file of 120 × 128 little-endian uint16 samples into a grid pre-filled with NaN.
 * Each non-zero sample is converted: heights become h / 8000 − 1, and both curvature types become
 * 337.5 / (d / 100). Zero samples stay NaN, and MapContainsValidData turns true at the first
 * non-zero sample. When the file does not exist, the constructor returns with Data null and the
 * flag false. GenerateFilename builds a map file's path from the main file's path, the eye and the
 * map type.
 */
using System.IO;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topcon
{
    public class MapDataFile
    {
        private const int NrOfRows = 120;
        private const int NrOfColumns = 128;

        public enum MapTypeEnum
        {
            HeightData = 0,
            AxialCurvatureData = 1,
            TangentialCurvatureData = 2
        }

        private readonly string _fileName;
        private readonly MapTypeEnum _mapType;

        public double[][] Data { get; protected set; }
        public bool MapContainsValidData { get; protected set; }

        /// <summary>
        /// A missing file is not an error: nothing is read, and Data stays null.
        /// </summary>
        public MapDataFile( string fileName, MapTypeEnum mapType)
        {
            MapContainsValidData = false;
            if (!File.Exists(fileName))
                return;

            _fileName = fileName;
            _mapType = mapType;

            Read();
        }

        private void Read()
        {
            using (FileStream inputStream = FileHelper.ReadFile(_fileName, 10))
            {
                // Allocation happens before reading, so each sample left at zero keeps its NaN.
                AllocateDataArray();

                using (var reader = new BinaryReader(inputStream))
                {
                    if (_mapType == MapTypeEnum.HeightData)
                    {
                        for (int row = 0; row < NrOfRows; row++)
                        {
                            for (int col = 0; col < NrOfColumns; col++)
                            {
                                // BinaryReader reads little-endian. A file shorter than 120 × 128
                                // × 2 = 30720 bytes throws EndOfStreamException.
                                int height=reader.ReadUInt16();
                                if (height != 0)
                                {
                                    // For example, 8000 gives 0.0, 12000 gives 0.5 and 4000 gives
                                    // -0.5.
                                    Data[row][col] = (height / 8000.0) - 1;
                                    MapContainsValidData =true;
                                }
                            }
                        }
                    } else
                    {
                        for (int row = 0; row < NrOfRows; row++)
                        {
                            for (int col = 0; col < NrOfColumns; col++)
                            {
                                int distance = reader.ReadUInt16();
                                if (distance != 0)
                                {
                                    // For example, 4500 gives 45.0 and then 337.5 / 45 = 7.5.
                                    Data[row][col] = (337.5 / ((distance / 100.0)));
                                    MapContainsValidData = true;
                                }
                            }
                        }
                    }
                    
                }
            }
        }

        private void AllocateDataArray()
        {
            Data = new double[NrOfRows][];
            // The literal 120 must stay equal to NrOfRows.
            for (uint i = 0; i < 120; i++)
            {
                Data[i] = new double[NrOfColumns];
            }

            SetDoubleArray(Data, double.NaN);
        }

        /// <summary>
        /// Every row is filled up to map[0].Length, so all rows are expected to have the first
        /// row's length. An empty outer array leaves the loop body unreached.
        /// </summary>
        public static void SetDoubleArray(double[][] map, double clearValue)
        {
            foreach (double[] mapArray in map)
            {
                for (int j = 0; j < map[0].Length; j++)
                {
                    mapArray[j] = clearValue;
                }
            }
        }

        /// <summary>
        /// Keeps the main file's directory and base name and replaces the extension with the eye
        /// letter plus a code. For example, data\kp000123.kp for the right eye's height map gives
        /// data\kp000123.rht, and the left axial map gives data\kp000123.lsg.
        /// </summary>
        public static string GenerateFilename(string mainFile, bool right, MapTypeEnum mapType)
        {
            string path = Path.GetDirectoryName(mainFile);
            string file = Path.GetFileNameWithoutExtension(mainFile);
            char side = right ? 'r' : 'l';
            string mapTypeString = string.Empty;
            switch (mapType)
            {
                case MapTypeEnum.HeightData:
                    mapTypeString = "ht";
                    break;
                case MapTypeEnum.AxialCurvatureData:
                    mapTypeString = "sg";
                    break;
                case MapTypeEnum.TangentialCurvatureData:
                    mapTypeString = "tn";
                    break;
            }

            // Null is returned when Path.GetDirectoryName yields null, as it does for a root path.
            return path!=null ? Path.Combine(path, file + "." + side + mapTypeString) : null;
        }
    }
}
