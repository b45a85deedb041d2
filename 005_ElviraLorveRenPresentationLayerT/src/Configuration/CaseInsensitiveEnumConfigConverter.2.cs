using System.ComponentModel;
using System.Configuration;
using System.Globalization;
namespace Elvira.LorveRen.PresentationLayer.TopoService.Configuration
{
    /// <summary>
    /// Lets enum settings in the config file be written in any case, e.g. "csophoenix".
    /// </summary>
    public class CaseInsensitiveEnumConfigConverter<T> : ConfigurationConverterBase
    {
        public override object ConvertFrom(ITypeDescriptorContext ctx, CultureInfo ci, object data)
        {
            // A missing value becomes an empty string, which Enum.Parse rejects with an exception.
            return System.Enum.Parse(typeof(T), (string)data ?? string.Empty, true);
        }
    }
}
