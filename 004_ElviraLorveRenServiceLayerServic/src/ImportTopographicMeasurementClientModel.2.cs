namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// Client data as it arrives with a topography import. Every field is a raw string, birth date
    /// and gender included, so parsing happens later.
    /// </summary>
    public class ImportTopographicMeasurementClientModel
    {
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
