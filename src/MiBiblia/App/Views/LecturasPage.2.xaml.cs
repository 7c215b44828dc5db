using MiBiblia.App.Core.ViewsModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MiBiblia.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LecturasPage : CarouselPage
    {
    }
}
