/*
 * Contract for copying a string of text to the clipboard asynchronously.
 */
using System.Threading.Tasks;

namespace Valmedex.Core.OS
{
    public interface IClipboard
    {
        Task CopyText(string text);
    }
}
