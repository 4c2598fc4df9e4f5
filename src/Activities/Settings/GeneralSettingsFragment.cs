/*
 * Edits the POS connection and device settings kept in preferences, and can fill them in from an
 * XML settings file. OnResume loads the text fields from preferences, and OnPause writes them
 * back. While the fragment is resumed, edits to store id, terminal id, URL or key set urlChanged,
 * which GoBack uses to offer a local database reset through ClearDB. LoadConfig merges every XML
 * file in a fixed folder through SelectFromConfig, or offers a document picker whose result
 * arrives in OnActivityResult. ProcessConfig then shows the merged values and copies them into the
 * fields. Spinner choices are saved as soon as they are selected.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using Android.OS;
using LSRetail.Omni.GUIExtensions.Android.Dialog;
using LSRetail.Omni.Infrastructure.Data.Omniservice.Utils;
using Presentation.Utils;
using static Presentation.Utils.Utils;
using AppType = LSRetail.Omni.Infrastructure.Data.Omniservice.Utils.Utils.AppType;
using ServiceUtils = LSRetail.Omni.Infrastructure.Data.Omniservice.Utils.Utils;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DB;
using LSRetail.Omni.Domain.DataModel.Base.Utils;
using Plugin.Settings;
using Presentation.Dialogs;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Environment = System.Environment;
using DecimalUtils = LSRetail.Omni.Domain.DataModel.Base.Utils.DecimalUtils;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Pos.Log;
using Presentation.Activities.Base;
using Presentation.Views;
using Fragment = AndroidX.Fragment.App.Fragment;
using Java.IO;

namespace Presentation.Activities.Settings
{
	/// <summary>
	/// One instance acts as click, text-watch and spinner listener for all its views, so each
	/// handler tells the sender apart by view id.
	/// </summary>
	public class GeneralSettingsFragment : PosFragment, View.IOnClickListener, ITextWatcher, AdapterView.IOnItemSelectedListener
	{
		/// <summary>
		/// Passed to StartActivityForResult in LoadConfig and checked in OnActivityResult to
		/// recognise the document picker's reply.
		/// </summary>
		public const int PickFileResultCode = 0;

		/// <summary>
		/// Taken from the "FirstTimeConfig" argument; when true, the next OnResume loads the config
		/// from the default folder without offering a picker, and the flag is cleared first so
		/// later resumes do not repeat it.
		/// </summary>
		private bool loadConfigOnStartUp;
		/// <summary>
		/// Read by GoBack to decide whether to offer a database reset; ClearDB sets it back to
		/// false.
		/// </summary>
		private bool urlChanged;
		/// <summary>
		/// Display strings for the log spinner, kept so a selected position can be turned back into
		/// a log level in OnItemSelected.
		/// </summary>
		private List<string> logStrings;
		private EditText storeId;
		private EditText terminalId;
		private EditText updateFrequency;
		private EditText batchSize;
		private CheckBox useLandScape;
		private EditText url;
		private EditText lsKey;
		private EditText timeout;
		private TextView version;
		private Spinner languageSpinner;
		private Spinner decimalFormatSpinner;
		private Spinner logSpinner;
		private List<ApplicationDecimalFormat> supportedDecimalFormats;

		/// <summary>
		/// Pairs the label shown in the decimal format spinner with the format value saved when
		/// that row is chosen.
		/// </summary>
		class ApplicationDecimalFormat
		{
			public string Name { get; set; }
			public DecimalUtils.DecimalFormat DecimalFormat { get; set; }
		}

		public static GeneralSettingsFragment NewInstance()
		{
			return new GeneralSettingsFragment();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Without arguments the flag keeps its default of false.
			if (Arguments != null)
			{
				loadConfigOnStartUp = Arguments.GetBoolean("FirstTimeConfig", false);
			}
			View view = ViewUtils.Inflate(inflater, Resource.Layout.FragSettingsGeneral, null, true);

			// The list order is the spinner order, and OnItemSelected indexes this list by
			// position, so reordering changes which format each row saves.
			supportedDecimalFormats = new List<ApplicationDecimalFormat>
			{
				new ApplicationDecimalFormat { Name = "Decimal comma (1.234.567,89)", DecimalFormat = DecimalUtils.DecimalFormat.Comma },
				new ApplicationDecimalFormat { Name = "Decimal point (1,234,567.89)", DecimalFormat = DecimalUtils.DecimalFormat.Point }
			};

			view.FindViewById<ColoredButton>(Resource.Id.btnLoadConfig)
				.SetOnClickListener(this);
			storeId = view.FindViewById<EditText>(Resource.Id.txtStoreId);
			terminalId = view.FindViewById<EditText>(Resource.Id.txtTerminalId);
			updateFrequency = view.FindViewById<EditText>(Resource.Id.txtUpdateFrequency);
			batchSize = view.FindViewById<EditText>(Resource.Id.txtBatchSize);
			useLandScape = view.FindViewById<CheckBox>(Resource.Id.chkRotate);
			url = view.FindViewById<EditText>(Resource.Id.txtUrl);
			lsKey = view.FindViewById<EditText>(Resource.Id.txtLsKey);
			timeout = view.FindViewById<EditText>(Resource.Id.txtTimeout);
			version = view.FindViewById<TextView>(Resource.Id.txtVersion);

			//language
			languageSpinner = view.FindViewById<Spinner>(Resource.Id.languageSpinner);
			var spinnerAdapter = new ArrayAdapter(Activity, Android.Resource.Layout.SimpleSpinnerItem, LocaleUtils.SupportedLanguages.Select(x => x.Name).ToList());
			spinnerAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
			languageSpinner.Adapter = spinnerAdapter;

			string currentLanguage = LocaleUtils.GetLanguage(Activity);
			// When the stored language code matches no supported language, FirstOrDefault returns
			// null, IndexOf gives -1, and -1 is passed as the selection; false turns off the
			// selection animation.
			languageSpinner.SetSelection(LocaleUtils.SupportedLanguages.IndexOf(LocaleUtils.SupportedLanguages.FirstOrDefault(x => x.Code == currentLanguage)), false);
			languageSpinner.OnItemSelectedListener = this;

			//decimal format
			decimalFormatSpinner = view.FindViewById<Spinner>(Resource.Id.decimalFormatSpinner);
			var decimalSpinnerAdapter = new ArrayAdapter(Activity, Android.Resource.Layout.SimpleSpinnerItem, supportedDecimalFormats.Select(x => x.Name).ToList());
			decimalSpinnerAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
			decimalFormatSpinner.Adapter = decimalSpinnerAdapter;

			var currentDecimalFormat = Presentation.Utils.Utils.DecimalUtils.GetDecimalFormat(Activity);
			// The same lookup as for language: the row whose format equals the stored one, or -1
			// when none matches.
			decimalFormatSpinner.SetSelection(supportedDecimalFormats.IndexOf(supportedDecimalFormats.FirstOrDefault(x => x.DecimalFormat == currentDecimalFormat)), false);
			decimalFormatSpinner.OnItemSelectedListener = this;

			//logging
			logStrings = Logger.GetLogLevelStrings(Activity);
			var logAdapter = new ArrayAdapter(Activity, Android.Resource.Layout.SimpleSpinnerItem, logStrings);
			logAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
			logSpinner = view.FindViewById<Spinner>(Resource.Id.spnLogging);
			logSpinner.Adapter = logAdapter;
			// The level is stored as its enum integer under "LogLevelLog", defaulting to Debug,
			// and is converted to its display string to find the spinner row.
			var crtLogLevel = (LogLevel)PreferenceUtils.GetInt(Activity, "LogLevelLog", (int)LogLevel.Debug);
			logSpinner.SetSelection(logStrings.IndexOf(Logger.GetLogLevelString(Activity, crtLogLevel)), false);
			logSpinner.OnItemSelectedListener = this;

			view.FindViewById<ColoredButton>(Resource.Id.btnPingServer)
				.SetOnClickListener(this);
			view.FindViewById<ColoredButton>(Resource.Id.btnClearCache)
				.SetOnClickListener(this);

			return view;
		}

		public override void OnResume()
		{
			base.OnResume();
			// Supplies the version name and version code shown in the version text below.
			var packageInfo = Activity.PackageManager.GetPackageInfo(Activity.PackageName, 0);

			// Every resume reloads the fields from preferences; the last argument of each call is
			// the value used when the key was never saved.
			storeId.Text = PreferenceUtils.GetString(Activity, "StoreId", "S0001");
			terminalId.Text = PreferenceUtils.GetString(Activity, "TerminalId", "P0032");
			updateFrequency.Text = PreferenceUtils.GetInt(Activity, "UpdateFrequency", 60).ToString();
			batchSize.Text = PreferenceUtils.GetInt(Activity, "BatchSize", 10000).ToString();
			useLandScape.Checked = PreferenceUtils.GetBool(Activity, "UseLandscape", false);
			url.Text = PreferenceUtils.GetString(Activity, "Url", "http://mobiledemo.example/commerceservice/appjson.svc");
			lsKey.Text = PreferenceUtils.GetString(Activity, "LsKey", "");
			timeout.Text = PreferenceUtils.GetInt(Activity, "Timeout", 20).ToString();

			version.Text = string.Format(GetString(Resource.String.AppVersion), packageInfo.VersionName) + Environment.NewLine + string.Format(GetString(Resource.String.AppBuildNumber), packageInfo.VersionCode);
			// The landscape checkbox is shown only when the host PosActivity reports a tablet.
			if (!(Activity as PosActivity).IsTablet)
			{
				useLandScape.Visibility = ViewStates.Gone;
			}

			// The watchers are attached only after the fields are filled, so loading from
			// preferences does not set urlChanged. Values that ProcessConfig writes later do pass
			// through them. The three numeric fields are not watched.
			storeId.AddTextChangedListener(this);
			terminalId.AddTextChangedListener(this);
			url.AddTextChangedListener(this);
			lsKey.AddTextChangedListener(this);

			// On a first-time start the folder is read with allowSelection false, so no picker is
			// offered when no file is found.
			if (loadConfigOnStartUp)
			{
				loadConfigOnStartUp = false;
				LoadConfig(false);
			}
		}

		public override void OnPause()
		{
			// The watchers are removed on each pause, so the next OnResume attaches exactly one of
			// each again.
			storeId.RemoveTextChangedListener(this);
			terminalId.RemoveTextChangedListener(this);
			url.RemoveTextChangedListener(this);
			lsKey.RemoveTextChangedListener(this);

			int freq = 0;
			bool isValidFreq = Int32.TryParse(updateFrequency.Text, out freq);
			int batch = 0;
			bool isValidBatch = Int32.TryParse(batchSize.Text, out batch);
			int time = 0;
			bool isValidTime = Int32.TryParse(timeout.Text, out time);
			// All edits are saved only if frequency, batch size and timeout all parse as Int32.
			// For example, a blank timeout discards every change, the text fields included, and
			// the next OnResume shows the stored values again.
			if (isValidFreq && isValidBatch && isValidTime)
			{
				PreferenceUtils.SetString(Activity, "StoreId", storeId.Text);
				PreferenceUtils.SetString(Activity, "TerminalId", terminalId.Text);
				PreferenceUtils.SetInt(Activity, "UpdateFrequency", freq);
				PreferenceUtils.SetInt(Activity, "BatchSize", batch);
				PreferenceUtils.SetBool(Activity, "UseLandscape", useLandScape.Checked);
				PreferenceUtils.SetString(Activity, "Url", url.Text);
				PreferenceUtils.SetString(Activity, "LsKey", lsKey.Text);
				PreferenceUtils.SetInt(Activity, "Timeout", time);
			}
			base.OnPause();
		}

		#region TextWatcher

		public void AfterTextChanged(IEditable s)
		{
		}

		public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
		{
		}

		public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
		{
			// Any character change in a watched field counts, with no comparison to the saved
			// value, so typing a letter and deleting it still leaves the flag set.
			urlChanged = true;
		}

		#endregion

		private async Task ClearDB()
		{
			// The dialog cannot be cancelled and stays up until the reset below has finished.
			PosProgressDialog clearDatabaseProgressDialog = new PosProgressDialog(Activity);
			clearDatabaseProgressDialog.SetCancelable(false);
			clearDatabaseProgressDialog.SetTitle(Resources.GetString(Resource.String.DialogDatabaseResetTitle));
			clearDatabaseProgressDialog.SetMessage(Resources.GetString(Resource.String.DialogDatabaseResetMessage));
			clearDatabaseProgressDialog.SetCancelable(false);
			clearDatabaseProgressDialog.Show();

			// Deleting and recreating the tables runs off the UI thread. Exceptions are swallowed,
			// so the markers below are reset and the dialog is dismissed even if the reset fails.
			await Task.Run(() =>
			   {
				   try
				   {
					   DB.DeleteDB();
					   DB.CreateTables("");
				   }
				   catch (Exception)
				   {
				   }
			   });

			// After the await, the initial-replication flag, the last replication time, the
			// full-replication flag and the previous receipt id are cleared.
			AppData.InitialReplicationDone = false;
			PreferenceUtils.SetLong(Activity, "LastReplication", 0);
			PreferenceUtils.SetBool(Activity, "FullReplicationDone", false);
			CrossSettings.Current.AddOrUpdateValue("PreviousReceiptID", string.Empty);
			urlChanged = false;
			clearDatabaseProgressDialog.Dismiss();
		}

		/// <summary>
		/// Reads the SettingsConfig file from external storage and asks if user wants to update the settings with the ones from the file
		/// </summary>
		/// <param name="allowSelection"> Allows user to select another xml file (if false loads it from a default path)</param>
		private async void LoadConfig(bool allowSelection = true)
		{
			// Collects values from every .xml file in the folder. Files later in GetFiles order
			// overwrite earlier ones field by field, but only with non-empty strings and positive
			// numbers.
			var config = new SettingsConfig();

			var configFound = false;
			string configPath = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, "LSRetail");
			try
			{
				// A missing or unreadable folder is caught by the outer handler, leaving
				// configFound false and falling through to the picker offer.
				string[] files = Directory.GetFiles(configPath);
				foreach (string file in files)
				{
					// The extension check is case-sensitive, so a file ending in ".XML" is
					// skipped.
					if (file.EndsWith(".xml"))
					{
						using (StreamReader streamReader = new StreamReader(file))
						{
							// A file counts as found as soon as it is opened, before parsing, so a
							// file that fails to parse still leads to ProcessConfig with whatever
							// other files supplied.
							configFound = true;

							try
							{
								var xmlSerializer = new XmlSerializer(typeof(SettingsConfig));
								var newConfig = (SettingsConfig)xmlSerializer.Deserialize(CreateXmlReader(streamReader));

								SelectFromConfig(config, newConfig);
							}
							catch (Exception ex)
							{
								// The error is logged, and the loop waits for the user to dismiss
								// the message before reading the next file.
								Logger.Log(LogLevel.Error, ex);
								AsyncDialog ad = new AsyncDialog(Activity);
								ad.SetMessage(Resource.String.InvalidConfigFile);
								await ad.Show();
							}
						}
					}
				}
			}
			catch (Exception)
			{
			}


			if (configFound)
			{
				ProcessConfig(config);
			}
			else
			{
				// When selection is not allowed, a missing file ends the method silently.
				if (allowSelection)
				{
					AsyncDialog ad = new AsyncDialog(Activity);
					ad.SetMessage(string.Format(GetString(Resource.String.FileNotFound), configPath));
					ad.SetPositiveButton(Resource.String.System_Ok);
					ad.SetNeutralButton(Resource.String.Cancel);
					var result = await ad.Show();
					if (result == AsyncDialog.PosDialogResult.Ok)
					{
						// Opens the system document picker limited to "text/xml"; the chosen file
						// comes back through OnActivityResult with PickFileResultCode.
						Android.Content.Intent intent = new Android.Content.Intent(Intent.ActionOpenDocument);
						intent.AddCategory(Intent.CategoryOpenable);
						intent.SetType("text/xml");
						StartActivityForResult(intent, PickFileResultCode);
					}
				}
			}
		}

		private static XmlReader CreateXmlReader(TextReader reader)
		{
			// DTD processing is prohibited and no resolver is set, so the parser does not fetch
			// external documents the file refers to.
			return XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
		}

		private async void ProcessConfig(SettingsConfig config)
		{
			// Lists only the values that SelectFromConfig could have set, such as non-empty
			// strings and positive numbers. For example, a Timeout of 0 is left out of the
			// message.
			string configMessage = GetString(Resource.String.ConfigFileMessage) + Environment.NewLine + Environment.NewLine;
			if (!String.IsNullOrEmpty(config.Url))
			{
				configMessage += GetString(Resource.String.Url) + ": " + config.Url + Environment.NewLine;
			}
			if (config.Timeout > 0)
			{
				configMessage += string.Format("{0}: {1}", GetString(Resource.String.Timeout), config.Timeout) + Environment.NewLine;
			}
			if (!String.IsNullOrEmpty(config.LsKey))
			{
				configMessage += GetString(Resource.String.LSKey) + ": " + config.LsKey + Environment.NewLine;
			}
			if (!String.IsNullOrEmpty(config.StoreId))
			{
				configMessage += GetString(Resource.String.StoreId) + ": " + config.StoreId + Environment.NewLine;
			}
			if (!String.IsNullOrEmpty(config.TerminalId))
			{
				configMessage += GetString(Resource.String.TerminalId) + ": " + config.TerminalId + Environment.NewLine;
			}
			if (config.BatchSize > 0)
			{
				configMessage += string.Format("{0}: {1}", GetString(Resource.String.BatchSize), config.BatchSize) + Environment.NewLine;
			}
			if (config.UpdateFrequency > 0)
			{
				configMessage += string.Format("{0}: {1}", GetString(Resource.String.UpdateFrequency), config.UpdateFrequency) + Environment.NewLine;
			}

			AsyncDialog ad = new AsyncDialog(Activity);
			ad.SetTitle(Resource.String.ConfigFileTitle);
			ad.SetMessage(configMessage);
			ad.SetPositiveButton(Resource.String.System_Ok);
			ad.SetNegativeButton(Resource.String.Cancel);
			var result = await ad.Show();
			// Values go only into the edit fields, not into preferences; they are saved by OnPause
			// if the numeric fields parse.
			if (result == AsyncDialog.PosDialogResult.Yes)
			{
				if (!String.IsNullOrEmpty(config.Url))
				{
					// Setting URL, key, store or terminal text here fires the attached text
					// watchers and so sets urlChanged.
					url.Text = config.Url;
				}
				if (config.Timeout > 0)
				{
					timeout.Text = config.Timeout.ToString();
				}
				if (!String.IsNullOrEmpty(config.LsKey))
				{
					lsKey.Text = config.LsKey;
				}
				if (!String.IsNullOrEmpty(config.StoreId))
				{
					storeId.Text = config.StoreId;
				}
				if (!String.IsNullOrEmpty(config.TerminalId))
				{
					terminalId.Text = config.TerminalId;
				}
				if (config.BatchSize > 0)
				{
					batchSize.Text = config.BatchSize.ToString();
				}
				if (config.UpdateFrequency > 0)
				{
					updateFrequency.Text = config.UpdateFrequency.ToString();
				}
			}
		}

		public override async void OnActivityResult(int requestCode, int resultCode, Android.Content.Intent data)
		{
			// Other request codes and cancelled picks skip the parsing, but base still receives
			// the result.
			if (requestCode == PickFileResultCode && resultCode == (int)Result.Ok)
			{
				var config = new SettingsConfig();
				string content = String.Empty;

				// The chosen document is opened read-only through the content resolver. Its lines
				// are joined with no separator, so line breaks are dropped.
				ParcelFileDescriptor descriptor = Activity.ContentResolver.OpenFileDescriptor(data.Data, "r");
				using (Java.IO.FileReader fileReader = new Java.IO.FileReader(descriptor.FileDescriptor))
				using (Java.IO.BufferedReader bufferReader = new BufferedReader(fileReader))
				{
					string line;
					while ((line = bufferReader.ReadLine()) != null)
					{
						content += line;
					}
				}
				descriptor.Close();

				// If parsing fails, execution still reaches ProcessConfig with the empty config,
				// so the dialog shows only its heading.
				try
				{
					var xmlSerializer = new XmlSerializer(typeof(SettingsConfig));
					using (System.IO.TextReader reader = new System.IO.StringReader(content))
					{
						var newConfig = (SettingsConfig)xmlSerializer.Deserialize(CreateXmlReader(reader));
						SelectFromConfig(config, newConfig);
					}
				}
				catch (Exception ex)
				{
					Logger.Log(LogLevel.Error, ex);
					AsyncDialog ad = new AsyncDialog(Activity);
					ad.SetMessage(Resource.String.InvalidConfigFile);
					await ad.Show();
				}

				ProcessConfig(config);
			}

			base.OnActivityResult(requestCode, resultCode, data);
		}


		/// <summary>
		/// Copies into config only the non-empty strings and positive numbers of newConfig; a null
		/// newConfig changes nothing. For example, newConfig with Url "x" and Timeout 0 overwrites
		/// only Url.
		/// </summary>
		private void SelectFromConfig(SettingsConfig config, SettingsConfig newConfig)
		{
			if (newConfig != null)
			{
				if (!String.IsNullOrEmpty(newConfig.Url))
				{
					config.Url = newConfig.Url;
				}
				if (newConfig.Timeout > 0)
				{
					config.Timeout = newConfig.Timeout;
				}
				if (!String.IsNullOrEmpty(newConfig.LsKey))
				{
					config.LsKey = newConfig.LsKey;
				}
				if (!String.IsNullOrEmpty(newConfig.StoreId))
				{
					config.StoreId = newConfig.StoreId;
				}
				if (!String.IsNullOrEmpty(newConfig.TerminalId))
				{
					config.TerminalId = newConfig.TerminalId;
				}
				if (newConfig.BatchSize > 0)
				{
					config.BatchSize = newConfig.BatchSize;
				}
				if (newConfig.UpdateFrequency > 0)
				{
					config.UpdateFrequency = newConfig.UpdateFrequency;
				}
			}
		}

		#region Spinner

		public void OnItemSelected(AdapterView parent, View view, int position, long id)
		{
			// Position indexes the list that fed the sender's adapter, so each case reads from its
			// own list.
			switch (parent.Id)
			{
				case Resource.Id.languageSpinner:
					{
						LocaleUtils.Language selectedLanguage = LocaleUtils.SupportedLanguages[position];
						// The locale is saved straight away, and the user is shown a message
						// asking to restart.
						LocaleUtils.SetLocale(Activity, selectedLanguage.Code);
						AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
						builder.SetMessage(Resource.String.PleaseRestart);
						builder.SetPositiveButton(Resource.String.System_Ok, (sender, args) => { });
						builder.Show();
					}
					break;
				case Resource.Id.decimalFormatSpinner:
					{
						ApplicationDecimalFormat selectedDecimalFormat = supportedDecimalFormats[position];
						Presentation.Utils.Utils.DecimalUtils.SetDecimalFormat(Activity, selectedDecimalFormat.DecimalFormat);
						break;
					}
				case Resource.Id.spnLogging:
					{
						// Maps the displayed string back to its level and stores the integer under
						// the key that OnCreateView reads.
						LogLevel level = Logger.GetLogLevelType(Activity, logStrings[position]);
						PreferenceUtils.SetInt(Activity, "LogLevelLog", (int)level);
						break;
					}
				default: return;
			}
		}

		public void OnNothingSelected(AdapterView parent)
		{

		}

		#endregion

		/// <summary>
		/// Finishes the host activity. If a watched field changed, it first asks whether to reset
		/// the local database, and a Yes awaits ClearDB before finishing.
		/// </summary>
		public void GoBack()
		{
			if (urlChanged)
			{
				AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
				builder.SetMessage(Resource.String.UrlInfoChanged);
				builder.SetPositiveButton(Resource.String.Yes, async (sender, args) =>
				{
					await ClearDB();
					Activity.Finish();
				});
				builder.SetNegativeButton(Resource.String.No, (sender, args) =>
				{
					Activity.Finish();
				});
				builder.Show();
			}
			else
			{
				Activity.Finish();
			}
		}

		public async void OnClick(View v)
		{
			switch (v.Id)
			{
				case Resource.Id.btnClearCache:
					{
						await ClearDB();
						break;
					}
				case Resource.Id.btnPingServer:
					{
						// The ping uses the URL, key and timeout as currently typed, not the saved
						// ones. A timeout that does not parse falls back to the stored value, or
						// to 20 when none is stored.
						ServiceUtils.InitWebService(DeviceUtils.GetDeviceId(Activity.ContentResolver), AppType.MobilePOS, url.Text, lsKey.Text, Int32.TryParse(timeout.Text, out int pingTimeout) ? pingTimeout : PreferenceUtils.GetInt(Activity, "Timeout", 20), "en");
						ProgressDialog pd = new ProgressDialog(Activity);
						pd.SetCancelable(false);
						pd.SetTitle(Resources.GetString(Resource.String.PingDialogTitle));
						pd.SetMessage(Resources.GetString(Resource.String.PingDialogMessage));
						pd.SetCancelable(false);
						pd.Show();

						var utils = new ServiceUtils();
						string pingResult = string.Empty;
						try
						{
							// The ping runs off the UI thread, and an exception's message is shown
							// in place of the result.
							pingResult = await Task.Run<string>(() => utils.PingServer());
						}
						catch (Exception ex)
						{
							pingResult = ex.Message;
						}

						pd.Dismiss();
						AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
						builder.SetMessage(pingResult).SetPositiveButton(Resource.String.System_Ok,
							(sender, args) =>
							{

							});
						builder.Show();
						break;
					}
				case Resource.Id.btnLoadConfig:
					{
						// Called with allowSelection true, so a missing file leads to the picker
						// offer.
						LoadConfig();
						break;
					}
			}
		}
	}
}
