/*
 * Turns HTML-encoded text into plain text with line breaks by decoding entities and then turning
 * break tags and left-aligned paragraph openings into newlines.
 */
using System.Net;

namespace System
{
    public static class StringExtended
    {
        public static string HTMLText(this string enconded)
        {
            // Decoding runs first, so tags written as entities are converted too; any other tag
            // stays in the text.
            return WebUtility.HtmlDecode(enconded)
                .Replace("<br />", Environment.NewLine)
                .Replace("<BR />", Environment.NewLine)
                .Replace("<br/>", Environment.NewLine)
                .Replace("<BR/>", Environment.NewLine)
                .Replace("<p align=\"left\">", Environment.NewLine)
                .Replace("<p align\"left\">", Environment.NewLine);
        }
    }
}
