/*
 * Contract for sharing text or a URI with a title, opening a URI, and sending a report string.
 */
using System.Threading.Tasks;

namespace Valmedex.Core.OS
{
    public interface IShare
    {
        Task ShareText(string text, string title);

        Task ShareUri(string uri, string title);

        Task OpenUri(string uri);

        Task EnviarLog(string reporte);
    }
}
