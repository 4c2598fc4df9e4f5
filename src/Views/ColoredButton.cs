/*
 * Subclasses Button with just the two pass-through constructors, adding no look or behaviour of
 * its own.
 */
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Presentation.Views
{
    public class ColoredButton : Button
    {
        public ColoredButton(Context context) : base(context)
        {
        }

        public ColoredButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
