/*
 * Shows one-time coaching overlays with the ShowcaseView library, limited per staff member by a
 * stored Hint record. ShowHint reads the record for the current terminal's staff through GetHint,
 * shows the overlay only while ShowCountLeft is positive, then passes the record to SaveHint. Read
 * and save failures are swallowed, while ClearHints and ResetHints report theirs through
 * HandleUIException.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Com.Github.Amlcurran.Showcaseview;
using Com.Github.Amlcurran.Showcaseview.Targets;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Hints;
using LSRetail.Omni.Domain.DataModel.Pos.Hints;
using LSRetail.Omni.Domain.Services.Pos.Hints;
using Presentation.Utils;

namespace Presentation.Models
{
    public class HintModel : BaseModel
    {
        private HintService hintService;

        public HintModel(Context context, IRefreshListener refreshListener = null) : base(context, refreshListener)
        {
            hintService = new HintService(new HintRepository());
        }

        /// <summary>
        /// Returns true when the overlay was built and the hint saved, and false when ShowCountLeft
        /// is zero or less. This method never changes ShowCountLeft itself; it only hands the
        /// record to SaveHint after showing it.
        /// </summary>
        public bool ShowHint(Activity activity, Hint.HintTypes hintType, View targetView, int titleResource, int messageResource, bool showButtonLeft = false)
        {
            Hint hint = GetHint(hintType);

            if (hint.ShowCountLeft > 0)
            {
                ShowcaseView.Builder builder = new ShowcaseView.Builder(activity);
                builder.SetTarget(new ViewTarget(targetView));
                builder.SetContentTitle(titleResource);
                builder.SetContentText(messageResource);
                builder.WithNewStyleShowcase();
                builder.SetStyle(Resource.Style.ShowCaseCustomButton);

                ShowcaseView showcaseView = builder.Build();

                if (showButtonLeft)
                {
                    RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                    layoutParams.AddRule(LayoutRules.AlignParentBottom);
                    layoutParams.AddRule(LayoutRules.AlignParentLeft);
                    // The margin is 12 density-independent pixels converted to pixels. For
                    // example, density 2.0 gives 24 px on every side.
                    int margin = (int)(activity.Resources.DisplayMetrics.Density * 12);
                    layoutParams.SetMargins(margin, margin, margin, margin);
                    showcaseView.SetButtonPosition(layoutParams);
                }

                SaveHint(hint);
                return true;
            }
            return false;
        }

        public Hint GetHint(Hint.HintTypes hintType)
        {
            Hint hint = null;
            try
            {
                // Any failure, such as a missing current terminal or staff, yields a new Hint
                // instead of an exception. ShowHint then decides using that object's
                // ShowCountLeft.
                hint = hintService.GetHint(AppData.TerminalGetCurrent(Context).Staff.Id, hintType);
            }
            catch (System.Exception)
            {
                hint = new Hint();
            }
            return hint;
        }

        public void SaveHint(Hint hint)
        {
            try
            {
                // Errors are ignored, so a failed save never interrupts the screen that showed the
                // hint.
                hintService.SaveHint(hint, true);
            }
            catch (System.Exception)
            {
            }
        }

        public void ClearHints()
        {
            try
            {
                hintService.ClearHints(AppData.TerminalGetCurrent(Context).Staff.Id);
            }
            catch (System.Exception ex)
            {
                HandleUIException(ex);
            }
        }

        public void ResetHints()
        {
            try
            {
                hintService.ResetHints(AppData.TerminalGetCurrent(Context).Staff.Id);
            }
            catch (System.Exception ex)
            {
                HandleUIException(ex);
            }
        }
    }
}
