/*
 * Supplies a menu's navigation commands: go back, open the screen named "Buscar", and return home.
 * Each command looks up the navigation service through DependencyService when it runs, is created
 * on first access, and can always execute.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Valmedex.Core.OS;
using System;

namespace MiBiblia.App.Core.ViewsModel
{
    public class MenuViewModel : ViewModelBase
    {
        RelayCommand regresarCommand;
        public RelayCommand RegresarCommand
        {
            get
            {
                return regresarCommand ?? (regresarCommand = new RelayCommand(
                    async () =>
                    {
                        await DependencyService.Get<INavigationService>().GoBack();
                    },
                    () => true));
            }
        }

        RelayCommand buscarCommand;
        public RelayCommand BuscarCommand
        {
            get
            {
                return buscarCommand ?? (buscarCommand = new RelayCommand(
                    async () =>
                    {
                        // Opens the search screen with no parameter, unlike the book screen, which
                        // is given the chosen Libro.
                        await DependencyService.Get<INavigationService>().NavigateTo("Buscar");
                    },
                    () => true));
            }
        }

        RelayCommand inicioCommand;
        public RelayCommand InicioCommand
        {
            get
            {
                return inicioCommand ?? (inicioCommand = new RelayCommand(
                    async () =>
                    {
                        // Goes to the home screen instead of just stepping back once.
                        await DependencyService.Get<INavigationService>().Home();
                    },
                    () => true));
            }
        }
    }
}
