/*
 * Wraps a progress dialog so that every call on it goes through the activity's RunOnUiThread,
 * which lets background code show, update and close it. When the context is not an Activity, no
 * dialog is created and every method does nothing. A showing flag makes repeated Show or Dismiss
 * calls no-ops. The flag is read and changed only inside the UI-thread actions, so the checks run
 * in the order the calls were posted.
 */
using Android.App;
using Android.Content;
using ProgressDialog = LSRetail.Omni.GUIExtensions.Android.Dialog.ProgressDialog;

namespace Presentation.Dialogs
{
    public class PosProgressDialog
    {
        private readonly Activity activity;
        private readonly ProgressDialog dialog;
        private bool showing;

        public PosProgressDialog(Context context)
        {
            // The as cast yields null for a non-Activity context, which leaves dialog null.
            activity = context as Activity;
            if (activity != null)
            {
                dialog = new ProgressDialog(activity);
            }
        }

        public void SetMessage(string message)
        {
            RunOnUiThread(() => dialog.SetMessage(message));
        }

        public void SetTitle(string title)
        {
            RunOnUiThread(() => dialog.SetTitle(title));
        }

        public void SetCancelable(bool cancelable)
        {
            RunOnUiThread(() => dialog.SetCancelable(cancelable));
        }

        public void Show()
        {
            RunOnUiThread(() =>
            {
                if (!showing)
                {
                    showing = true;
                    dialog.Show();
                }
            });
        }

        /// <summary>
        /// This dismisses the dialog rather than hiding it, so a later Show displays it again.
        /// </summary>
        public void Hide()
        {
            Dismiss();
        }

        public void Dismiss()
        {
            RunOnUiThread(() =>
            {
                if (showing)
                {
                    showing = false;
                    dialog.Dismiss();
                }
            });
        }

        /// <summary>
        /// Drops the action when there is no dialog, so the public methods need no null checks of
        /// their own.
        /// </summary>
        private void RunOnUiThread(System.Action action)
        {
            if (dialog != null)
            {
                activity.RunOnUiThread(action);
            }
        }
    }
}
