using System.IO;
using System.Xml.Serialization;
using TelvaLio;

namespace FenratraEyeCommon
{
    /// <summary>
    /// The saver's settings that frm_Config edits, kept as XML in the user's application folder.
    /// </summary>
    public class FENRATRAConfigFile_LorveRen
    {
        private static FENRATRAConfigFile_LorveRen instance;
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(FENRATRAConfigFile_LorveRen));

        public static string FileName
        {
            get { return Path.Combine(FSmng.UserAppPath, "FENRATRAConfig_LorveRen.xml"); }
        }

        /// <summary>
        /// Read from the file on first use; defaults when there is no file yet.
        /// </summary>
        public static FENRATRAConfigFile_LorveRen Instance
        {
            get
            {
                if (instance == null)
                {
                    // FileName creates the folder on each read, so it is read once here.
                    var file = FileName;
                    if (File.Exists(file))
                        using (var stream = File.OpenRead(file))
                            instance = (FENRATRAConfigFile_LorveRen)Serializer.Deserialize(stream);
                    else
                        instance = new FENRATRAConfigFile_LorveRen();
                }
                return instance;
            }
        }

        public string OutputPath { get; set; }
        public string ExtAppPath { get; set; }
        public bool UserSelectedFileName { get; set; }
        public bool EnableExtAppRun { get; set; }
        public bool Anonymize { get; set; }

        public void Save()
        {
            using (var stream = FSmng.CreateFileStream_Safe(FileName))
                Serializer.Serialize(stream, this);
        }
    }
}
