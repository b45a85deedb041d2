/*
 * Exposes the service address and login stored by TopoServiceConfigurationSection as read-write
 * values.
 */
namespace Elvira.LorveRen.PresentationLayer.TopoService.Configuration {
    /// <summary>
    /// The service login part of the configuration.
    /// </summary>
    public interface ITopoServiceConfiguration {
        string ServiceUrl { get; set; }
        string UserName { get; set; }
        string Password { get; set; }
    }
}
