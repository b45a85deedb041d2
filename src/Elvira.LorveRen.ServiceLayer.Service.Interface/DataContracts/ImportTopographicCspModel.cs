/*
 * Bundles a list of XYZ height points with the isOD flag and two doubles, BfsCornea and BfsSclera,
 * as one import payload.
 */
using System.Collections.Generic;

namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    public class ImportTopographicCspModel
    {
        /// <summary>
        /// heightData is not initialised here, so it stays null until a caller assigns a list.
        /// </summary>
        public IList<ImportTopographicXyzModel> heightData { get; set; }

        public bool isOD { get; set; }

        public double BfsCornea { get; set; }
        public double BfsSclera { get; set; }
    }
}
