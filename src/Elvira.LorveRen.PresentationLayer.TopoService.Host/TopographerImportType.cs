/*
 * Directory imports use an import folder; Webservice imports use a host name.
 */
namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
    public enum TopographerImportType
    {
        Directory,
        Webservice,
    }
}
