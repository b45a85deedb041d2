/*
 * Plain containers that group cylindrical-coordinate points under a string label per measurement,
 * and gather measurements in a list. Both constructors start their lists empty rather than null.
 */
using System.Collections.Generic;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers;

public class NidekMeasurement
{
  public string Odos { get; set; }
  public IList<CylindricalCoordinateDataModel> Data { get; set; }

  public NidekMeasurement()
  {
    Data = new List<CylindricalCoordinateDataModel>();
  }
}

public class NidekData
{
  public IList<NidekMeasurement> Measurements { get; set; }

  public NidekData()
  {
    Measurements = new List<NidekMeasurement>();
  }
}
