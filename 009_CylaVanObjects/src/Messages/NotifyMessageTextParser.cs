using System.Text.RegularExpressions;

namespace CylaVan.Objects.Messages
{
    /// <summary>
    /// Finds a position in a notification's text: "header: latitude, longitude[, ...]".
    /// </summary>
    public static class NotifyMessageTextParser
    {
        private static readonly Regex s_position = new Regex(@"-?\d+\.\d+\s*[,;]\s*-?\d+\.\d+");

        /// <summary>
        /// header is the text before the position (without a trailing colon), oneLineData the
        /// position and what follows it on its line; false when the text holds no position.
        /// </summary>
        public static bool ParseGpsInfo(string text, out string header, out string oneLineData)
        {
            header = oneLineData = null;
            Match match = s_position.Match(text ?? string.Empty);
            if (!match.Success)
                return false;
            header = text.Substring(0, match.Index).TrimEnd(' ', '\t', '\r', '\n', ':');
            int end = text.IndexOf('\n', match.Index);
            oneLineData = (end < 0 ? text.Substring(match.Index) : text.Substring(match.Index, end - match.Index)).TrimEnd('\r');
            return true;
        }
    }
}
