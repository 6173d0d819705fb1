/*
 * Attaches the platform effect registered as "FxEffect.NoShiftEffect"; it has no settings.
 */
using Xamarin.Forms;

namespace DradaRex.BO.Controls
{
    public class NoShiftEffect : RoutingEffect
    {
        public NoShiftEffect() : base("FxEffect.NoShiftEffect") { }
    }
}
