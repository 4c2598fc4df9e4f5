/*
 * Shows the log entries of one LogType, given by the pager through Arguments, filtered by a level
 * stored in preferences under "LogLevelDisplay". It reloads the list on every resume and after the
 * level is changed from a popup menu. The export actions write the loaded entries to
 * android_logs.txt in the app's external files directory and share it through an email chooser;
 * one action also copies the SQLite database there and attaches it as well. The logs field filled
 * by LoadLogs is the data that SaveTextLogs writes, so the file holds exactly what the list
 * showed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DB;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Log;
using LSRetail.Omni.Domain.DataModel.Pos.Log;
using LSRetail.Omni.Domain.Services.Pos.Log;
using LSRetail.Omni.GUIExtensions.Android.Dialog;
using Presentation.Activities.Base;
using Presentation.Adapters;
using static Presentation.Utils.Utils;
using Java.IO;
using Java.Nio.Channels;
using AndroidX.Core.Content;
using LSRetail.Omni.Domain.DataModel.Base.Aggregate;
using Exception = System.Exception;
using File = Java.IO.File;
using Uri = Android.Net.Uri;

namespace Presentation.Activities.Log
{
    public class LogFragment : PosFragment, PopupMenu.IOnMenuItemClickListener
    {
        private LogService logService;
        private LogAdapter adapter;
        /// <summary>
        /// Last loaded entries; it is null until the first LoadLogs completes and is the source for
        /// the text export.
        /// </summary>
        private List<LSRetail.Omni.Domain.DataModel.Pos.Log.Log> logs;
        private AndroidX.RecyclerView.Widget.RecyclerView recyclerView;
        private LogType logType;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // A new service and repository are created each time the view is built.
            logService = new LogService(new LogRepository());

            // Needed for OnCreateOptionsMenu and OnOptionsItemSelected to be called for this
            // fragment.
            HasOptionsMenu = true;

            View view = ViewUtils.Inflate(inflater, Resource.Layout.fragment_log_list, null, true);

            // Without arguments, or without the key, the fragment shows Normal logs.
            if (Arguments != null && Arguments.ContainsKey("LogType"))
            {
                logType = (LogType)Arguments.GetInt("LogType");
            }
            else
            {
                logType = LogType.Normal;
            }

            recyclerView = view.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.logRecycleView);
            recyclerView.SetLayoutManager(new AndroidX.RecyclerView.Widget.LinearLayoutManager(Activity));
            recyclerView.HasFixedSize = true;
            recyclerView.AddItemDecoration(new DefaultItemDecoration(Resources.GetDimensionPixelSize(Resource.Dimension.defaultMargin)));

            // Row taps open a dialog with the full entry, as set up in LogClickedListener.
            adapter = new LogAdapter(LogClickedListener);
            recyclerView.SetAdapter(adapter);

            return view;
        }

        /// <summary>
        /// Loading happens on resume rather than in OnCreateView, so returning to the screen always
        /// shows current entries.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            LoadLogs();
        }

        /// <summary>
        /// async void: any failure in reading the preference or loading is caught here and shown as
        /// a dialog, because nothing awaits this method.
        /// </summary>
        public async void LoadLogs()
        {
            try
            {
                // Information is the default level when the preference has never been set.
                LogLevel logLevelDisplay = (LogLevel)PreferenceUtils.GetInt(Activity, "LogLevelDisplay", (int)LogLevel.Information);
                logs = await logService.GetAsync(logLevelDisplay, logType);
                adapter.SetItems(logs);
            }
            catch (Exception)
            {
                await new AsyncDialog(Activity)
                  .SetMessage(Resource.String.log_loading_error_msg)
                  .SetPositiveButton(Resource.String.ok)
                  .Show();
            }
        }

        /// <summary>
        /// The dialog body is the message, one blank line, then the stack trace, which may be
        /// empty.
        /// </summary>
        private async void LogClickedListener(LSRetail.Omni.Domain.DataModel.Pos.Log.Log log)
        {
            await new AsyncDialog(Activity)
                .SetTitle(log.TimeStamp.ToString("F"))
                .SetMessage(log.Message + System.Environment.NewLine + System.Environment.NewLine + log.Stacktrace)
                .SetPositiveButton(Resource.String.ok)
                .Show();
        }

        /// <summary>
        /// Rebuilds android_logs.txt from the logs field. The old file is deleted first because the
        /// writer opens in append mode; without the delete, old exports would pile up. Each entry
        /// is its timestamp, message and a blank line, then the stack trace and two blank lines
        /// when there is one, then a dashed separator and two blank lines. The whole text is built
        /// in memory and written once. If logs is still null, the foreach throws, and the calling
        /// send method shows its error dialog.
        /// </summary>
        private void SaveTextLogs()
        {
            string androidLogFilename = System.IO.Path.Combine(Activity.GetExternalFilesDir(null).Path, "android_logs.txt");

            if (System.IO.File.Exists(androidLogFilename))
            {
                System.IO.File.Delete(androidLogFilename);
            }

            using (StreamWriter outputFile = new StreamWriter(androidLogFilename, true))
            {
                StringBuilder writeLog = new StringBuilder();

                foreach (LSRetail.Omni.Domain.DataModel.Pos.Log.Log log in logs)
                {
                    writeLog.Append(log.TimeStamp.ToString("F") + System.Environment.NewLine + log.Message + System.Environment.NewLine + System.Environment.NewLine);

                    if (!string.IsNullOrEmpty(log.Stacktrace))
                    {
                        writeLog.Append(log.Stacktrace + System.Environment.NewLine + System.Environment.NewLine + System.Environment.NewLine);
                    }

                    writeLog.Append("------------------------------------------------------" + System.Environment.NewLine + System.Environment.NewLine + System.Environment.NewLine);
                }

                outputFile.Write(writeLog.ToString());
            }
        }

        private void SendEmailAndDatabase()
        {
            // This is the database copy that CopyDatabase writes to the external files directory,
            // not the live database file.
            string databaseFilename = System.IO.Path.Combine(Activity.GetExternalFilesDir(null).Path, SqliteHelper.DatabaseFileName);

            Intent emailIntent = new Intent(Intent.ActionSendMultiple);

            File attachment = new File(databaseFilename);
            // The authority string must match a FileProvider declared for the app, and the file's
            // directory must be covered by that provider's paths, or GetUriForFile throws.
            Uri atParsed = FileProvider.GetUriForFile(Activity, "com.lsretail", attachment);
            Uri logsParsed = FileProvider.GetUriForFile(Activity, "com.lsretail", new File(System.IO.Path.Combine(Activity.GetExternalFilesDir(null).Path, "android_logs.txt")));
            emailIntent.PutExtra(Intent.ExtraSubject, "Logger");
            // ActionSendMultiple expects ExtraStream as a list of URIs; here the text log comes
            // first and the database second.
            emailIntent.PutParcelableArrayListExtra(Intent.ExtraStream, new List<IParcelable> { logsParsed, atParsed });
            // The message/rfc822 type limits the chooser to apps that handle email messages.
            emailIntent.SetType("message/rfc822");
            Intent chooser = Intent.CreateChooser(emailIntent, "Send mail...");
            // Lets the chosen app read the content URIs for the attachments.
            chooser.SetFlags(ActivityFlags.GrantReadUriPermission);
            Activity.StartActivity(chooser);
        }

        private void SendEmail()
        {
            string androidLogFilename = System.IO.Path.Combine(Activity.GetExternalFilesDir(null).Path, "android_logs.txt");

            Intent emailIntent = new Intent(Intent.ActionSend);

            File attachment = new File(androidLogFilename);
            // Marks the file readable by all users, in addition to the URI grant on the chooser.
            attachment.SetReadable(true, false);
            Uri atParsed = FileProvider.GetUriForFile(Activity, "com.lsretail", attachment);
            emailIntent.PutExtra(Intent.ExtraSubject, "Logger");
            emailIntent.PutExtra(Intent.ExtraStream, atParsed);
            emailIntent.SetType("message/rfc822");
            Intent chooser = Intent.CreateChooser(emailIntent, "Send mail...");
            chooser.SetFlags(ActivityFlags.GrantReadUriPermission);
            Activity.StartActivity(chooser);
        }

        /// <summary>
        /// Copies the live SQLite file at SqliteHelper.DatabaseFilePath into the external files
        /// directory under the same file name, replacing any earlier copy. Nothing is copied when
        /// the directory is not writable or the source file does not exist.
        /// </summary>
        private void CopyDatabase()
        {
            File sd = Activity.GetExternalFilesDir(null);

            if (sd.CanWrite())
            {
                string sourceDB = SqliteHelper.DatabaseFilePath;
                string destDBName = SqliteHelper.DatabaseFileName;

                File source = new File(sourceDB);
                File dest = new File(sd, destDBName);

                if (dest.Exists())
                {
                    dest.Delete();
                }

                if (source.Exists())
                {
                    FileChannel src = new FileInputStream(source).Channel;
                    FileChannel dst = new FileOutputStream(dest).Channel;
                    // Copies src.Size() bytes, starting at offset 0, straight from one channel to
                    // the other.
                    dst.TransferFrom(src, 0, src.Size());
                    src.Close();
                    dst.Close();
                }
            }
        }

        /// <summary>
        /// The text file must be written before SendEmail, which attaches it by path. Any exception
        /// from either step shows the send error dialog.
        /// </summary>
        public async void SendLogs()
        {
            try
            {
                SaveTextLogs();
                SendEmail();
            }
            catch (Exception)
            {
                await new AsyncDialog(Activity)
                  .SetMessage(Resource.String.log_send_error_msg)
                  .SetPositiveButton(Resource.String.ok)
                  .Show();
            }
        }

        /// <summary>
        /// Order matters: both files must exist in the external files directory before
        /// SendEmailAndDatabase builds URIs for them.
        /// </summary>
        public async void SendLogsAndDatabase()
        {
            try
            {
                SaveTextLogs();
                CopyDatabase();
                SendEmailAndDatabase();
            }
            catch (Exception)
            {
                await new AsyncDialog(Activity)
                  .SetMessage(Resource.String.log_send_error_msg)
                  .SetPositiveButton(Resource.String.ok)
                  .Show();
            }
        }

        /// <summary>
        /// Two menu resources are inflated into one menu. The log level item's title shows the
        /// current setting: Critical shows the Error label, Error shows the Warning label, and
        /// anything else shows the Info label, the reverse of the mapping in OnMenuItemClick.
        /// </summary>
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            inflater.Inflate(Resource.Menu.logviewer, menu);
            inflater.Inflate(Resource.Menu.pos_activity_menu, menu);

            LogLevel logLevelDisplay = (LogLevel)PreferenceUtils.GetInt(Activity, "LogLevelDisplay", (int)LogLevel.Information);
            string logLevelText = GetString(Resource.String.LogTypeInfo);
            if (logLevelDisplay == LogLevel.Critical)
            {
                logLevelText = GetString(Resource.String.LogTypeError);
            }
            else if (logLevelDisplay == LogLevel.Error)
            {
                logLevelText = GetString(Resource.String.LogTypeWarning);
            }

            menu.FindItem(Resource.Id.menu_log_level).SetTitle(logLevelText);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_send_logs_and_database:
                    SendLogsAndDatabase();
                    return true;
                case Resource.Id.menu_log_level:
                    // The popup is anchored to the toolbar view of the level item. Its three
                    // entries are plain titles that OnMenuItemClick matches by text.
                    PopupMenu popup = new PopupMenu(Activity, Activity.FindViewById(Resource.Id.menu_log_level), GravityFlags.Right);
                    popup.SetOnMenuItemClickListener(this);
                    popup.Menu.Add(Resource.String.LogTypeError);
                    popup.Menu.Add(Resource.String.LogTypeWarning);
                    popup.Menu.Add(Resource.String.LogTypeInfo);
                    popup.Show();
                    // Unlike the send cases, this case breaks out of the switch, so the base
                    // handler still runs.
                    break;
                case Resource.Id.menu_send_logs:
                    SendLogs();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Maps the chosen title back to a level by comparing text: the Error label gives Critical,
        /// the Warning label gives Error, and any other title gives Information. It saves the
        /// level, rebuilds the menu so OnCreateOptionsMenu updates the item title, and reloads the
        /// list with the new filter.
        /// </summary>
        public bool OnMenuItemClick(IMenuItem item)
        {
            string itemTitle = item.ToString();
            LogLevel logLevel = LogLevel.Information;
            if (itemTitle == GetString(Resource.String.LogTypeError))
                logLevel = LogLevel.Critical;
            else if (itemTitle == GetString(Resource.String.LogTypeWarning))
                logLevel = LogLevel.Error;
            PreferenceUtils.SetInt(Activity, "LogLevelDisplay", (int)logLevel);

            ((PosActivity)Activity).InvalidateOptionsMenu();
            LoadLogs();
            return true;
        }
    }
}
