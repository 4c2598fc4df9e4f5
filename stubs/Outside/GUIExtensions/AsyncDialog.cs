// Stand-in for the LS Omni GUI extensions library (LSRetail.Omni.GUIExtensions.Android.Dialog): an
// alert dialog that can be awaited. Show() completes when a button is pressed (or the dialog is
// cancelled or dismissed), with the button as the result. Built on the host's AppCompat AlertDialog.
using System;
using System.Threading;
using System.Threading.Tasks;
using global::Android.Content;
using global::Android.Views;
using AlertDialog = global::AndroidX.AppCompat.App.AlertDialog;

namespace LSRetail.Omni.GUIExtensions.Android.Dialog
{
    public class AsyncDialog
    {
        // Every name the app compares with the positive button's result is the positive button.
        public enum PosDialogResult
        {
            Cancelled = 0,
            Positive = 1,
            Ok = Positive,
            Yes = Positive,
            OkOrYes = Positive,
            PositiveClick = Positive,
            Option1 = Positive,
            Second = Positive,
            Negative = 2,
            Neutral = 3
        }

        private readonly AlertDialog.Builder builder;
        private readonly AlertDialog dialog;
        private TaskCompletionSource<PosDialogResult> completion;

        public AsyncDialog(Context context)
        {
            Context = context;
            builder = new AlertDialog.Builder(context);
            dialog = builder.Create();
            dialog.DismissEvent += OnDismissed;
        }

        protected Context Context { get; }

        public AsyncDialog SetTitle(int titleId)
        {
            builder.SetTitle(titleId);
            return this;
        }

        public AsyncDialog SetTitle(string title)
        {
            builder.SetTitle(title);
            return this;
        }

        public AsyncDialog SetMessage(int messageId)
        {
            builder.SetMessage(messageId);
            return this;
        }

        public AsyncDialog SetMessage(string message)
        {
            builder.SetMessage(message);
            return this;
        }

        public AsyncDialog SetPositiveButton(int textId)
        {
            builder.SetPositiveButton(textId, (sender, args) => Complete(PosDialogResult.Positive));
            return this;
        }

        public AsyncDialog SetNegativeButton(int textId)
        {
            builder.SetNegativeButton(textId, (sender, args) => Complete(PosDialogResult.Negative));
            return this;
        }

        public AsyncDialog SetNeutralButton(int textId)
        {
            builder.SetNeutralButton(textId, (sender, args) => Complete(PosDialogResult.Neutral));
            return this;
        }

        public AsyncDialog SetView(View view)
        {
            builder.SetView(view);
            return this;
        }

        public AsyncDialog SetCancelable(bool cancelable)
        {
            builder.SetCancelable(cancelable);
            return this;
        }

        public virtual Task<PosDialogResult> Show()
        {
            if (completion == null || completion.Task.IsCompleted)
            {
                completion = new TaskCompletionSource<PosDialogResult>(TaskCreationOptions.RunContinuationsAsynchronously);
            }
            dialog.Show();
            return completion.Task;
        }

        public void Hide()
        {
            dialog.Hide();
        }

        public void Dismiss()
        {
            dialog.Dismiss();
        }

        private void Complete(PosDialogResult result)
        {
            TaskCompletionSource<PosDialogResult> pending = completion;
            dialog.Dismiss();
            pending?.TrySetResult(result);
        }

        // Closed without a button (back, or dismissed by code): the result is Cancelled, unless a
        // button handler that runs right after the dismissal gives its own.
        private void OnDismissed(object sender, EventArgs e)
        {
            TaskCompletionSource<PosDialogResult> pending = completion;
            if (pending == null)
            {
                return;
            }
            SynchronizationContext context = SynchronizationContext.Current;
            if (context != null)
            {
                context.Post(state => pending.TrySetResult(PosDialogResult.Cancelled), null);
            }
            else
            {
                pending.TrySetResult(PosDialogResult.Cancelled);
            }
        }
    }

    // The deprecated Android progress dialog as the GUI extensions offer it (message by id or text).
    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context)
        {
        }

        public void SetMessage(int messageId)
        {
            SetMessage(Context.GetString(messageId));
        }
    }
}
