/*
 * Parses a configuration attribute string into enum T, ignoring letter case, so "zeisspms" reads
 * as ZeissPms when T is TopographerModel.
 */
namespace Elvira.LorveRen.PresentationLayer.TopoService.Configuration {
    using System;
    using System.Configuration;
    using System.Globalization;

    /// <summary>
    /// Lets enum settings in the config file be written in any case, e.g. "csophoenix".
    /// </summary>
    public class CaseInsensitiveEnumConfigConverter<T> : ConfigurationConverterBase {
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext ctx, CultureInfo ci, object data) {
            // A missing value becomes an empty string, which Enum.Parse rejects with an exception.
            // A null value is passed on as an empty string, and an unknown name makes Enum.Parse
            // throw.
            return Enum.Parse(typeof(T), (string)data ?? string.Empty, true);
        }
    }
}
