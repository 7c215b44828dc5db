/*
 * Rearranges the page's layout when its view model reports a change: if "LecturasVisibilidad"
 * changes and the second reading is hidden, the gospel view moves to grid row 2 and shifts to a
 * left position.
 */
using MiBiblia.App.CV;
using MiBiblia.App.Core.ViewsModel;
using MiBiblia.App.ValueConverters;
using GalaSoft.MvvmLight;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MiBiblia.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResumenDiarioPage : ContentPage
    {
        public ResumenDiarioPage()
        {
            InitializeComponent();
            // VM is read once here, so BindingContext must already be a ResumenDiarioViewModel
            // once InitializeComponent returns.
            VM.PropertyChanged += (s, e) =>
            {
                switch (e.PropertyName)
                {
                    case "LecturasVisibilidad":
                        // Only the hidden case changes the layout; nothing here moves the gospel
                        // view back.
                        if (!VM.LecturasVisibilidad.Segunda)
                        {
                            Grid.SetRow(evangelioView, 2);
                            evangelioView.Posición = ResumenLecturaView.Posiciones.Izquierda;
                            evangelioView.Orientación = ResumenLecturaView.Orientaciones.DerechaSuperior;
                        }
                        break;
                }
            };
        }

        private ResumenDiarioViewModel VM
        {
            get
            {
                // Yields null when BindingContext is unset or of another type.
                return BindingContext as ResumenDiarioViewModel;
            }
        }
    }
}
