/*
 * Page that, once built outside design mode, asks its view model to load the testament coded "N".
 */
using MiBiblia.App.Core.ViewsModel;
using MiBiblia.App.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MiBiblia.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NTPage : ContentPage
    {
        public NTPage()
        {
            InitializeComponent();
            // BindingContext must already hold a TestamentoViewModel here, or VM is null and this
            // line throws.
            if (!VM.IsInDesignMode)
                VM.CargarTestamentoCommand.Execute("N");
        }
        TestamentoViewModel VM => BindingContext as TestamentoViewModel;
    }
}
