using System.Collections.Generic;

namespace TelvaLio
{
    /// <summary>
    /// The texts the controls show, by message number (English only).
    /// </summary>
    public static class Rosetta
    {
        static readonly Dictionary<int, string> Messages = new Dictionary<int, string>
        {
            { 0, "OK" },
            { 1, "Cancel" },
            { 44, "Don't show this again" },
            { 113, "Abort" },
            { 114, "Retry" },
            { 115, "Ignore" },
            { 116, "Yes" },
            { 117, "No" },
        };

        /// <summary>
        /// An unknown number gives "#" and the number, as the designer placeholders do.
        /// </summary>
        public static string GetMessage(int id)
        {
            string text;
            return Messages.TryGetValue(id, out text) ? text : "#" + id;
        }
    }
}
