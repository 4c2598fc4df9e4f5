// Stands in for the view libraries the app uses: ShowcaseView (hints), WormDotsIndicator (pager dots), SignaturePad, and the ZXing.Mobile camera scanner.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Com.Github.Amlcurran.Showcaseview
{
    public class ShowcaseView : RelativeLayout
    {
        internal ShowcaseView(Context context) : base(context)
        {
        }

        public void SetButtonPosition(RelativeLayout.LayoutParams layoutParams)
        {
        }

        public class Builder : Java.Lang.Object
        {
            private readonly global::Android.App.Activity activity;
            private string title;
            private string text;

            public Builder(global::Android.App.Activity activity)
            {
                this.activity = activity;
            }

            public Builder SetTarget(Targets.ITarget target)
            {
                return this;
            }

            public Builder SetContentTitle(int resId)
            {
                title = activity.GetString(resId);
                return this;
            }

            public Builder SetContentText(int resId)
            {
                text = activity.GetString(resId);
                return this;
            }

            public Builder WithNewStyleShowcase()
            {
                return this;
            }

            public Builder SetStyle(int theme)
            {
                return this;
            }

            /// <summary>
            /// Build only reports the title and text through AppHost.ShowHint and returns a
            /// detached view. The ShowcaseView library adds its overlay to the activity window and
            /// highlights the target, and this stub ignores the target and the style.
            /// </summary>
            public ShowcaseView Build()
            {
                AppHost.ShowHint(title + ": " + text);
                return new ShowcaseView(activity);
            }
        }
    }
}

namespace Com.Github.Amlcurran.Showcaseview.Targets
{
    public interface ITarget
    {
    }

    public class ViewTarget : Java.Lang.Object, ITarget
    {
        public ViewTarget(View view)
        {
        }
    }
}

namespace Com.Tbuonomo.Viewpagerdotsindicator
{
    public class WormDotsIndicator : FrameLayout
    {
        public WormDotsIndicator(Context context) : base(context)
        {
        }

        public WormDotsIndicator(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Does nothing here, so no dots are drawn, unlike the library, which tracks the pager's
        /// pages.
        /// </summary>
        public void SetViewPager(global::AndroidX.ViewPager.Widget.ViewPager viewPager)
        {
        }
    }
}

namespace SignaturePad
{
    public class SignaturePadView : RelativeLayout
    {
        public SignaturePadView(Context context) : base(context)
        {
            Caption = new TextView(context);
            SignaturePrompt = new TextView(context) { Text = "X" };
            AddView(Caption);
            AddView(SignaturePrompt);
        }

        public SignaturePadView(Context context, IAttributeSet attrs) : this(context)
        {
            Attributes = new View(context, attrs).Attributes;
        }

        public TextView Caption { get; }

        public TextView SignaturePrompt { get; }

        public Color BackgroundColor { get; set; }

        public Color StrokeColor { get; set; }

    }
}

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public List<ZXing.BarcodeFormat> PossibleFormats { get; set; }
    }

    public class MobileBarcodeScanner
    {
        public static void Initialize(global::Android.App.Application app)
        {
        }

        public Task<ZXing.Result> Scan(MobileBarcodeScanningOptions options)
        {
            return AppHost.Camera.Scan(options?.PossibleFormats);
        }
    }
}

namespace ZXing.Net.Mobile.Android
{
    public class PermissionsHandler
    {
        private PermissionsHandler()
        {
        }
    }
}
