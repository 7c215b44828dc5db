/*
 * Page that has its testament view model load data with the argument "A", except in design mode.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MiBiblia.App.Core.ViewsModel;

namespace MiBiblia.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ATPage : ContentPage
    {
        /// <summary>
        /// Recomputed on each access from the current binding context.
        /// </summary>
        private TestamentoViewModel VM => this.BindingContext as TestamentoViewModel;
        public ATPage()
        {
            InitializeComponent();
            if (!VM.IsInDesignMode)
            {
                VM.CargarTestamentoCommand.Execute("A");
            }
        }
    }
}
