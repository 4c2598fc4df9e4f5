/*
 * An AsyncDialog whose only content is one EditText, exposed so callers can preset and read its
 * text.
 */
using Android.Content;
using Android.Widget;
using LSRetail.Omni.GUIExtensions.Android.Dialog;

namespace Presentation.Dialogs
{
    public class EditTextDialog : AsyncDialog
    {
        public EditText EditText { get; private set; }

        public EditTextDialog(Context context) : base(context)
        {
            EditText = new EditText(context);
            EditText.Id = Resource.Id.paxSettingValue;
            SetView(EditText);
        }
    }
}
