/*
 * Removes every ordinary space character. Tabs and other whitespace stay, and null or empty input
 * is returned unchanged.
 */
namespace Elvira.LorveRen.PresentationLayer.TopoService.Utils
{
    public static class StringExtensions
    {
        public static string RemoveSpaces(this string text)
        {
            return string.IsNullOrEmpty(text) ? text : text.Replace(" ", string.Empty);
        }
    }
}
