/*
 * Reads a patient's first name, last name and birth date from a binary file as soon as it is
 * constructed, exposing them through Patient. The constructor stores the path and calls Read,
 * which opens the file through FileHelper.ReadFile, parses it with ReadPatient and closes the
 * stream whether parsing succeeds or fails.
 */
namespace Elvira.LorveRen.PresentationLayer.TopoService.Keratron
{
    using System;
    using System.Text;
    using System.IO;
    using Utils;
    
    public class KeratronPatFile
    {
        private readonly string _fileName;

        public Client Patient { get; private set; }

        public KeratronPatFile(string fileName)
        {
            _fileName = fileName;
            Read();
        }

        private void Read()
        {
            FileStream file = null;

            try
            {
                file = FileHelper.ReadFile(_fileName, 10);
                Patient = ReadPatient(file);
            }
            catch (Exception)
            {
                // Closes the stream on failure, then rethrows the original exception unchanged.
                if (file != null) 
                    file.Close();
                throw;
            }

            if (file != null) 
                file.Close();
        }

        #region Keratron details reading


        private static Client ReadPatient(Stream stream)
        {
            Client client = new Client();
            BinaryReader reader = new BinaryReader(stream);

            // Each field is a 16-bit length prefix followed by its data; a negative length makes
            // ReadBytes throw.
            Int16 len = reader.ReadInt16();
            byte[] bFirstName = reader.ReadBytes(len);
            client.FirstName = Encoding.Default.GetString(bFirstName);

            Int16 len1 = reader.ReadInt16();
            byte[] bLastName = reader.ReadBytes(len1);
            client.LastName = Encoding.Default.GetString(bLastName);

            Int16 len2 = reader.ReadInt16();
            // ReadChars counts characters decoded as UTF-8, the BinaryReader default, not bytes
            // and not Encoding.Default as the names use.
            client.BirthDate = new string(reader.ReadChars(len2));

            return client;
        }

        #endregion

        public class Client
        {
            public string FirstName;
            public string LastName;
            public string BirthDate;
        }
    }
}
