// Stand-in for Android's app process start: the entry point that the Android head is built with
// here, so that the text host (Anfitrion) starts the app's main activity.
namespace Android.Host
{
    static class Lanzador
    {
        static int Main() => Anfitrion.Ejecutar(typeof(Lanzador).Assembly);
    }
}
