/*
 * Contract for page navigation by string key, with modal push and pop, going back or home, and
 * opening a URL.
 */
using System.Threading.Tasks;

namespace Valmedex.Core.OS
{
    public interface INavigationService
    {
        Task GoBack();
        Task Home();
        Task PopModal();
        Task PushModal(string pageKey);
        Task NavigateTo(string pageKey);
        Task NavigateTo(string pageKey, params object[] parameter);
        void NavigatePop();
        void NavigateToUrl(string url);
    }
}
