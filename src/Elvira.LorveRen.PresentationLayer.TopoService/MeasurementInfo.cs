/*
 * Plain record for one listed measurement, which is passed back when that entry is imported.
 */
using System;

namespace Elvira.LorveRen.PresentationLayer.TopoService
{
    public class MeasurementInfo
    {
        public string PatId { get; set; }
        public string Id { get; set; }
        public DateTime Date { get; set; }
        public string ClientName { get; set; }
    }
}
