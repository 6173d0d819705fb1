/*
 * Adds two private colour fields to CommonSettings, one for up and one for down.
 */
using Xamarin.Forms;

namespace DradaRex.BO
{
    partial class CommonSettings
    {
        Color _colorUp;
        Color _colorDown;
    }
}
