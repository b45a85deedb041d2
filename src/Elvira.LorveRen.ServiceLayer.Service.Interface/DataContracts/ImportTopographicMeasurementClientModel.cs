/*
 * Carries client details as they arrive with an imported measurement: every field is text except
 * the nullable Myopie flag, so values are held unparsed.
 */
namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// Client data as it arrives with a topography import. Every field is a raw string, birth date
    /// and gender included, so parsing happens later.
    /// </summary>
    public class ImportTopographicMeasurementClientModel
    {
        /// <summary>
        /// ClientId and BirthDate are strings here, while ClientDataModel uses an int and a
        /// nullable DateTime.
        /// </summary>
        public string ClientId { get; set; }
        public string FirstName { get; set; }
        public string LastNamePrefix { get; set; }
        public string LastName { get; set; }
        public string BirthDate { get; set; }
        public string Gender { get; set; }
        public string Reference { get; set; }
        public string ErpReference { get; set; }
        public string Street { get; set; }
        public string Housenumber { get; set; }
        public string Phonenumber { get; set; }
        public bool? Myopie { get; set; }
    }
}
