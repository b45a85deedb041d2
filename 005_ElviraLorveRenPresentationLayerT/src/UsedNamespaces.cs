/*
 * Namespaces that some files name in a using directive but whose types this library does not use.
 * Declaring them here lets those directives resolve.
 */
namespace Elvira.LorveRen.Gateways.Service { }
namespace Elvira.LorveRen.PresentationLayer.Shared.Configuration { }
namespace Elvira.LorveRen.PresentationLayer.TopoService.Properties { }
