/*
 * Plain data holders for one Ret700 record: Ret700Data pairs a Ret700Client, whose fields are all
 * strings, with a list of Ret700Measurement entries. Each entry carries Odos, ring and meridian
 * counts, date and time strings, and Height and Radii value lists.
 */
using System.Collections.Generic;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers
{
    public class Ret700Client
    {
        public string BirthDate { get; set; }

        public string Gender { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

    }

    public class Ret700Measurement
    {
        public string Odos { get; set; }

        public int Rings { get; set; }

        public int Meridians { get; set; }

        public string Date { get; set; }

        public string Time { get; set; }

        public IList<double> Height { get; set; }

        public IList<double> Radii { get; set; }

        /// <summary>
        /// Both lists start empty so values can be added right after construction, though the
        /// public setters can still replace them.
        /// </summary>
        public Ret700Measurement()
        {
            Height = new List<double>();
            Radii = new List<double>();
        }
    }

    public class Ret700Data
    {
        public Ret700Client Client { get; set; }

        public IList<Ret700Measurement> Measurements { get; set; }

        /// <summary>
        /// The same holds for the record: Client and Measurements are set straight after
        /// construction.
        /// </summary>
        public Ret700Data()
        {
            Client = new Ret700Client();
            Measurements = new List<Ret700Measurement>();
        }
    }
}
