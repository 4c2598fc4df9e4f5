/*
 * Builds the signature capture view. It inflates the layout, styles the pad's caption, prompt and
 * colours from resources, and listens to the OK button. The button reports a successful result to
 * the hosting activity and finishes it; the drawn signature is not read or passed on here.
 */
using Android.OS;
using Android.Views;
using AndroidX.Core.Content;
using Presentation.Activities.Base;
using static Presentation.Utils.Utils;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace Presentation.Activities.SignaturePad
{
    public class SignaturePadFragment : PosFragment, View.IOnClickListener
    {
        public static SignaturePadFragment NewInstance()
        {
            return new SignaturePadFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = ViewUtils.Inflate(inflater, Resource.Layout.signature_pad, null, true);

            // The global:: qualifier is needed because this namespace,
            // Presentation.Activities.SignaturePad, would otherwise shadow the library's
            // SignaturePad namespace.
            var signaturePadView = view.FindViewById<global::SignaturePad.SignaturePadView>(Resource.Id.signaturePad);

            signaturePadView.Caption.Text = GetString(Resource.String.signature_text);
            signaturePadView.Caption.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
            signaturePadView.SignaturePrompt.SetTextSize(Android.Util.ComplexUnitType.Sp, 32);
            // ContextCompat.GetColor returns a packed ARGB int, which is wrapped in a Color for
            // the view.
            signaturePadView.BackgroundColor = new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.default_background));
            signaturePadView.StrokeColor = new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.defaultTextColorBlack));

            view.FindViewById<Presentation.Views.ColoredButton>(Resource.Id.okButton).SetOnClickListener(this);

            return view;
        }

        public void OnClick(View v)
        {
            // Only the OK button is registered with this listener, so any other id falls through
            // without effect.
            if (v.Id == Resource.Id.okButton)
            {
                // The result must be set before Finish so the activity that started this screen
                // receives Ok.
                Activity.SetResult(Android.App.Result.Ok);
                Activity.Finish();
            }
        }
    }
}
