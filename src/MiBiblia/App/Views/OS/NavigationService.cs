/*
 * Implements INavigationService by turning string page keys into pushes and pops on a
 * Xamarin.Forms INavigation stack. The Navigation property must be assigned before any navigation
 * call, since every method except NavigateToUrl dereferences it.
 */
namespace MiBiblia.App.Views.OS
{
    using System;
    using System.Threading.Tasks;
    using MiBiblia.Core.Model;
    using Valmedex.Core.OS;
    using Xamarin.Forms;

    public class NavigationService : INavigationService
    {
        internal INavigation Navigation { get; set; }
        public Task GoBack()
        {
            return Navigation.PopAsync();
        }

        public Task Home()
        {
            return Navigation.PopToRootAsync();
        }

        public Task NavigateTo(string pageKey)
        {
            // Only "MainPage" and "Buscar" are recognized here; any other key reaches the final
            // return and yields null instead of a Task.
            switch (pageKey)
            {
                case "MainPage":
                    return Navigation.PopToRootAsync();
                case "Buscar":
                    return Navigation.PushAsync(new BusquedaPage());
                default:
                    break;
            }
            return null;
        }

        public Task NavigateTo(string pageKey, params object[] parameter)
        {
            switch (pageKey)
            {
                case "Lecturas":
                    // The first extra argument is converted with ToString and passed to the page.
                    return Navigation.PushAsync(new LecturasPage(parameter[0].ToString()));
                case "Libro":
                    // The first argument is tried as a Libro first, then as a Versiculo. If it is
                    // neither, no page is pushed and an already completed task is returned.
                    Libro libroPorParametro = parameter[0] as Libro;
                    Versiculo versiculo = parameter[0] as Versiculo;
                    if(libroPorParametro != null)
                    {
                        return Navigation.PushAsync(new LibroPage(libroPorParametro));
                    }
                    else if (versiculo != null)
                    {
                        return Navigation.PushAsync(new LibroPage(null, versiculo: versiculo));
                    }
                    return Task.CompletedTask;
                default:
                    break;
            }
            return null;
        }

        public void NavigatePop()
        {
            // PopAsync is started but not awaited, so the caller cannot observe when the pop
            // finishes.
            Navigation.PopAsync();
        }

        public void NavigateToUrl(string url)
        {
            Device.OpenUri(new Uri(url));
        }

        public async Task PopModal()
        {
            await Navigation.PopModalAsync();
        }

        public Task PushModal(string pageKey)
        {
            // Returns null for every key, and no modal page is pushed.
            return null;
        }
    }
}
