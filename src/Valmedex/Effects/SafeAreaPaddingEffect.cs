/*
 * Routing effect that resolves to the platform effect registered as
 * Valmedex.SafeAreaPaddingEffect.
 */
using Xamarin.Forms;

namespace Valmedex.Effects
{
    public class SafeAreaPaddingEffect : RoutingEffect
    {
        public SafeAreaPaddingEffect() : base("Valmedex.SafeAreaPaddingEffect")
        {
        }
    }
}
