/*
 * Blurs a window (radius 3) and sets it to 80% opacity; popup_effect_clear removes the effect and
 * restores full opacity.
 */
using System.Windows;
using System.Windows.Media.Effects;

namespace InstrumentMx
{
    public class WindowEffectHelper
    {
        public static void popup_effect(Window w)
        {
            BlurEffect e = new BlurEffect();
            e.Radius = 3.0d;
            w.Effect = e;
            w.Opacity = 0.8;
        }

        public static void popup_effect_clear(Window w)
        {
            // Setting the property to null removes whatever effect the window has, not only the
            // blur set above.
            w.Effect = null;
            w.Opacity = 1;
        }
    }
}
