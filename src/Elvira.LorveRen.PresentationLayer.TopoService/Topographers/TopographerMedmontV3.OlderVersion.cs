/*
 * Reuses the whole V4 import path and changes only three lookups: ".mxf" instead of ".muf", and
 * "Eye" and "Date" elements instead of "EyeType" and "EntryDate". The base constructor's startup
 * cleanup reads the virtual extension, and C# dispatches that call to this override even during
 * base construction. So ".mxf" files already in the monitored directories are the ones deleted at
 * start.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using System.Xml.XPath;
using log4net;
using Elvira.LorveRen.Gateways.Service;
using Elvira.LorveRen.PresentationLayer.Shared.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;
using Elvira.LorveRen.PresentationLayer.TopoService.Utils;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Topographers;

public class TopographerMedmontV3 : TopographerMedmontV4
{
  protected override string ImportFileExtension => ".mxf";

  protected override string EyeNodeName => "Eye";
  
  protected override string ExamDateName => "Date";

  public TopographerMedmontV3(List<MonitoringDirectory> monitoringDirectories, TopoServiceConfigurationSection serviceConfiguration, TopographerConfigurationElement topographerConfiguration) 
    : base(monitoringDirectories, serviceConfiguration, topographerConfiguration)
  {
  }
}
