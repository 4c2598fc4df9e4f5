// Stands in for Google.Android.Material (Tabs, TextField, Dialog).
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Google.Android.Material.Tabs
{
    public class TabLayout : HorizontalScrollView
    {
        public const int ModeScrollable = 0;
        public const int GravityCenter = 1;

        internal global::AndroidX.ViewPager.Widget.ViewPager Pager;

        public TabLayout(Context context) : base(context)
        {
        }

        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int TabMode { get; set; }

        public int TabGravity { get; set; }

        /// <summary>
        /// Ignored here, so no colors are applied.
        /// </summary>
        public void SetTabTextColors(int normalColor, int selectedColor)
        {
        }

        /// <summary>
        /// Only stores the pager. The Material TabLayout also creates one tab per adapter page
        /// title and keeps the selected tab and page in step.
        /// </summary>
        public void SetupWithViewPager(global::AndroidX.ViewPager.Widget.ViewPager viewPager)
        {
            Pager = viewPager;
        }
    }
}

namespace Google.Android.Material.TextField
{
    public class TextInputLayout : LinearLayout
    {
        private FrameLayout frame;

        public TextInputLayout(Context context) : base(context)
        {
        }

        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string Hint { get; set; }

        public string Error { get; set; }

        public bool ErrorEnabled { get; set; }

        internal override void AddView(View child, int index)
        {
            if (child is EditText)
            {
                if (frame == null)
                {
                    frame = new FrameLayout(Context);
                    base.AddView(frame, -1);
                }
                frame.AddView(child);
            }
            else
            {
                base.AddView(child, index);
            }
        }
    }

    public class TextInputEditText : global::AndroidX.AppCompat.Widget.AppCompatEditText
    {
        public TextInputEditText(Context context) : base(context)
        {
        }

        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}

namespace Google.Android.Material.Dialog
{
    public class MaterialAlertDialogBuilder : global::AndroidX.AppCompat.App.AlertDialog.Builder
    {
        public MaterialAlertDialogBuilder(Context context) : base(context)
        {
        }
    }
}
