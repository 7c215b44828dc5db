// Stand-in for the App Center analytics and crash service (not served): Start and TrackError print
// what they would send, on lines that begin with "»", for the text host.
using System;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services) =>
            Console.WriteLine($"» AppCenter iniciado: {string.Join(", ", services.Select(s => s.Name))}");
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics { }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static void TrackError(Exception exception) =>
            Console.WriteLine($"» Crashes: {exception.GetType().FullName}: {exception.Message}");
    }
}
