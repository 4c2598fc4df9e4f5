/*
 * Lets the user choose a payment device and a receipt printer, then edit the settings each one
 * needs, saving every change as soon as it is made. Each spinner sits over a parallel list, so a
 * selected position is turned into an enum value, a device or a model by indexing that list. The
 * values are written to PreferenceUtils keys or to AppData.SettingsService. OnResume attaches the
 * text watchers and calls LoadValues, which rebuilds the device's setting rows and then the
 * printer list. OnPause detaches the watchers and removes the rows. One pauseTextWatcher flag
 * mutes the text and checkbox handlers while the form is being filled in code.
 */
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Google.Android.Material.TextField;
using Infrastructure.Devices.Printer.Base;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Google.Android.Material.Dialog;
using Java.Lang;
using LSPay.Domain.ExternalAccessoryManagement;
using LSPay.Factory.Droid;
using LSRetail.Omni.GUIExtensions.Android.Dialog;
using Presentation.Activities.Base;
using Presentation.Dialogs;
using Presentation.Models;
using Presentation.Utils;
using static Presentation.Utils.AppData;
using static Presentation.Utils.Utils;
using Presentation.Views;
using ExternalAccessoryType = LSPay.Factory.Droid.ExternalAccessoryType;

namespace Presentation.Activities.Settings
{
    public class ExternalAccessorySettingsFragment : PosFragment, AdapterView.IOnItemSelectedListener, View.IOnClickListener, CompoundButton.IOnCheckedChangeListener, ITextWatcher
    {
        /// <summary>
        /// Works out which printers use Bluetooth, network, model, language or print width options,
        /// and is told to drop its current printer when the printer choice changes.
        /// </summary>
        private PrintModel printModel;
        /// <summary>
        /// Bonded Bluetooth devices in the same order as the Bluetooth spinner's entries, so a
        /// spinner position indexes this list directly.
        /// </summary>
        private List<BluetoothDevice> pairedDevices;
        /// <summary>
        /// Payment device types by pedSpinner position; a saved type is mapped back to a position
        /// with IndexOf.
        /// </summary>
        private List<ExternalAccessoryType> externalAccessoryTypes;
        /// <summary>
        /// Printer types in the same order as printerNames, so printerSpinner's position indexes
        /// this list.
        /// </summary>
        private List<PrinterTypes> printerTypes;
        /// <summary>
        /// Models and languages offered for the current printer type, in the same order as their
        /// spinners' entries.
        /// </summary>
        private List<PrinterModels> printerModels;
        private List<PrinterLanguages> printerLanguages;
        /// <summary>
        /// While true, AfterTextChanged and OnCheckedChanged return at once, so values written into
        /// the form by code are not saved back as user edits.
        /// </summary>
        private bool pauseTextWatcher;

        private Spinner pedSpinner;
        private Spinner printerSpinner;
        private Spinner printerBluetoothSpinner;
        private Spinner printerModelSpinner;
        private Spinner printerLanguageSpinner;
        private TextView printerBluetoothTitle;
        private TextView printerModelTitle;
        private TextView printerLanguageTitle;
        private ArrayAdapter printerSpinnerAdapter;
        private ArrayAdapter printerBluetoothSpinnerAdapter;
        private ArrayAdapter printerModelSpinnerAdapter;
        private ArrayAdapter printerLanguageSpinnerAdapter;
        /// <summary>
        /// Display names that line up one to one with printerTypes.
        /// </summary>
        private IList printerNames;
        private ColoredButton register;
        private ColoredButton unregister;
        private ColoredButton testConnection;
        private LinearLayout settingsContainer;
        private PosProgressDialog progressDialog;
        /// <summary>
        /// Views created for the payment device settings that had a text watcher attached, kept so
        /// ClearAllSettings can detach it before the rows are removed.
        /// </summary>
        private List<View> viewsToUnsub;
        private TextInputLayout printWidthLayout;
        private TextInputLayout printerNetworkAddressLayout;
        private TextInputEditText printWidth;
        private TextInputEditText printerNetworkAddress;
        private CheckBox printerCheckBox;

        /// <summary>
        /// Finds the fixed views, fills the payment device spinner and the printer list, and
        /// restores the saved choices from preferences; the selection listeners are attached only
        /// after those selections are set.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            printModel = new PrintModel(Activity);
            viewsToUnsub = new List<View>();

            View v = ViewUtils.Inflate(inflater, Resource.Layout.fragment_internal_payment_settings, null, true);

            settingsContainer = v.FindViewById<LinearLayout>(Resource.Id.settingsContainer);
            printWidthLayout = v.FindViewById<TextInputLayout>(Resource.Id.layoutPrintWidth);
            printerNetworkAddressLayout = v.FindViewById<TextInputLayout>(Resource.Id.layoutPrinterNetworkAddress);
            printWidth = v.FindViewById<TextInputEditText>(Resource.Id.printWidth);
            printerNetworkAddress = v.FindViewById<TextInputEditText>(Resource.Id.printerNetworkAddress);

            register = v.FindViewById<ColoredButton>(Resource.Id.register);
            unregister = v.FindViewById<ColoredButton>(Resource.Id.unregister);
            testConnection = v.FindViewById<ColoredButton>(Resource.Id.testconnection);
            register.SetOnClickListener(this);
            unregister.SetOnClickListener(this);
            testConnection.SetOnClickListener(this);

            // Positions here must match the pedNames entries below, because a pedSpinner position
            // is used as an index into this list.
            externalAccessoryTypes = new List<ExternalAccessoryType>
            {
                ExternalAccessoryType.Demo,
                ExternalAccessoryType.Unknown,
                ExternalAccessoryType.AdyenCloud,
                ExternalAccessoryType.AdyenLocal,
                ExternalAccessoryType.NetsSmartPos,
                ExternalAccessoryType.PayEx,
                ExternalAccessoryType.Valitor,
                ExternalAccessoryType.VerifonePoint,
                ExternalAccessoryType.VerifonePoint,
            };
            
            List<string> pedNames = new List<string>
            {
                "Demo",
                "Unintegrated",
                "Adyen Cloud",
                "Adyen Local",
                "Nets Smart POS",
                "PayEx",
                "Valitor",
                "Verifone Point",
            };

            pedSpinner = v.FindViewById<Spinner>(Resource.Id.pedSpinner);
            var pedAdapter = new ArrayAdapter(Activity, Android.Resource.Layout.SimpleSpinnerItem, pedNames);
            pedAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            pedSpinner.Adapter = pedAdapter;

            // The device is stored as the enum's int value, not as a spinner position; a stored
            // value that is not in the list falls back to the first entry, Demo.
            ExternalAccessoryType savedSelection = (ExternalAccessoryType)PreferenceUtils.GetInt(Activity, "SelectedExternalAccessory", 0);

            if (externalAccessoryTypes.Contains(savedSelection))
            {
                pedSpinner.SetSelection(externalAccessoryTypes.IndexOf(savedSelection));
            }
            else
            {
                pedSpinner.SetSelection(0);
            }

            printerSpinner = v.FindViewById<Spinner>(Resource.Id.printerSpinner);
            printerSpinnerAdapter = new ArrayAdapter(Activity, Android.Resource.Layout.SimpleSpinnerItem);
            printerSpinnerAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            printerSpinner.Adapter = printerSpinnerAdapter;

            printerBluetoothTitle = v.FindViewById<TextView>(Resource.Id.printerBluetoothTitle);
            printerBluetoothSpinner = v.FindViewById<Spinner>(Resource.Id.printerBluetoothSpinner);
            printerBluetoothSpinnerAdapter = new ArrayAdapter(Activity, Android.Resource.Layout.SimpleSpinnerItem);
            printerBluetoothSpinnerAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            printerBluetoothSpinner.Adapter = printerBluetoothSpinnerAdapter;

            printerModelTitle = v.FindViewById<TextView>(Resource.Id.printerModelTitle);
            printerModelSpinner = v.FindViewById<Spinner>(Resource.Id.printerModelSpinner);
            printerModelSpinnerAdapter = new ArrayAdapter(Activity, Android.Resource.Layout.SimpleSpinnerItem);
            printerModelSpinnerAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            printerModelSpinner.Adapter = printerModelSpinnerAdapter;

            printerLanguageTitle = v.FindViewById<TextView>(Resource.Id.printerLanguageTitle);
            printerLanguageSpinner = v.FindViewById<Spinner>(Resource.Id.printerLanguageSpinner);
            printerLanguageSpinnerAdapter = new ArrayAdapter(Activity, Android.Resource.Layout.SimpleSpinnerItem);
            printerLanguageSpinnerAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            printerLanguageSpinner.Adapter = printerLanguageSpinnerAdapter;

            // Fills printerSpinner and selects the saved printer; this has to happen after the
            // printer adapter exists.
            LoadPrinters();

            printerCheckBox = v.FindViewById<CheckBox>(Resource.Id.printerCheckBox);
            printerCheckBox.Checked = PreferenceUtils.GetBool(Activity, "PrinterPrintReceiptsWithTransactionReceipt", false);
            printerCheckBox.SetOnCheckedChangeListener(this);

            pedSpinner.OnItemSelectedListener = this;
            printerSpinner.OnItemSelectedListener = this;
            printerBluetoothSpinner.OnItemSelectedListener = this;
            printerModelSpinner.OnItemSelectedListener = this;
            printerLanguageSpinner.OnItemSelectedListener = this;

            return v;
        }

        /// <summary>
        /// The watchers are attached here and removed in OnPause so they only react while the
        /// fragment is visible; LoadValues then rebuilds the settings for the current device.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            printWidth.AddTextChangedListener(this);
            printerNetworkAddress.AddTextChangedListener(this);
            LoadValues();
        }

        /// <summary>
        /// Detaching the watchers first keeps the removal of the setting rows from reaching
        /// AfterTextChanged.
        /// </summary>
        public override void OnPause()
        {
            printWidth.RemoveTextChangedListener(this);
            printerNetworkAddress.RemoveTextChangedListener(this);
            ClearAllSettings();
            base.OnPause();
        }

        /// <summary>
        /// Rebuilds the printer names and printerTypes as two lists in the same order, then selects
        /// the saved printer. The management printer entry is added only when the payment service's
        /// management object is also an IPrinter, and it goes in at index 2. For example, Bixolon
        /// sits at position 3 with that entry and at position 2 without it. The saved choice is the
        /// enum's int value, so it still maps to the right entry after the shift.
        /// </summary>
        private void LoadPrinters()
        {
            bool addPrinterManagement = false;
            if (AppData.SettingsService.GetEaManagement() is IPrinter)
            {
                addPrinterManagement = true;
            }
            
            printerNames = new List<string>
            {
                (GetString(Resource.String.ext_settings_printer_none)),
                (GetString(Resource.String.ext_settings_printer_demo_priner)),
            };

            if (addPrinterManagement)
            {
                printerNames.Add(GetString(Resource.String.ext_settings_printer_management_printer));
            }
            
            printerNames.Add(GetString(Resource.String.ext_settings_printer_bixolon));
            printerNames.Add(GetString(Resource.String.ext_settings_printer_linkos_bluetooth));
            printerNames.Add(GetString(Resource.String.ext_settings_printer_linkos_network));
            printerNames.Add(GetString(Resource.String.ext_settings_printer_100i));
            printerNames.Add(GetString(Resource.String.ext_settings_printer_zq110));
            printerNames.Add(GetString(Resource.String.ext_settings_printer_epson));

            printerTypes = new List<PrinterTypes>();
            printerTypes.Add(PrinterTypes.None);
            printerTypes.Add(PrinterTypes.Demo);

            if (addPrinterManagement)
            {
                printerTypes.Add(PrinterTypes.PrinterManagement);
            }
            
            printerTypes.Add(PrinterTypes.Bixolon);
            printerTypes.Add(PrinterTypes.LinkOsBluetooth);
            printerTypes.Add(PrinterTypes.LinkOsNetwork);
            printerTypes.Add(PrinterTypes.IWL100);
            printerTypes.Add(PrinterTypes.ZQ110);
            printerTypes.Add(PrinterTypes.EpsonEpos);

            // The adapter is cleared first because LoadValues calls this method again each time
            // the device changes, and the list would otherwise grow with duplicates.
            printerSpinnerAdapter.Clear();
            printerSpinnerAdapter.AddAll(printerNames);
            printerSpinnerAdapter.NotifyDataSetChanged();

            // A stored printer that is missing from the current list, such as the management
            // printer when it is not offered, falls back to position 0, None.
            PrinterTypes savedSelection = (PrinterTypes)PreferenceUtils.GetInt(Activity, "SelectedPrinter", (int)PrinterTypes.None);
            if (printerTypes.Contains(savedSelection))
            {
                printerSpinner.SetSelection(printerTypes.IndexOf(savedSelection));
            }
            else
            {
                printerSpinner.SetSelection(0);
            }
        }

        /// <summary>
        /// Detaches the watcher from each tracked view and then removes every generated row,
        /// leaving settingsContainer empty for LoadValues.
        /// </summary>
        private void ClearAllSettings()
        {
            // A copy is iterated because items are removed from viewsToUnsub inside the loop, and
            // changing a List<T> while enumerating it throws.
            var list = viewsToUnsub.ToList();
            foreach (var v in list)
            {
                if (v is TextInputEditText et)
                {
                    et.RemoveTextChangedListener(this);
                }
                else if (v is CheckBox cb)
                {
                    cb.SetOnCheckedChangeListener(null);
                }
                viewsToUnsub.Remove(v);
            }

            settingsContainer.RemoveAllViews();
        }

        /// <summary>
        /// Rebuilds the form for the device selected in pedSpinner. It shows or hides the register,
        /// unregister and test buttons, then adds one row per provider setting. Read-only settings
        /// become a label with a value, String, Int and Float settings become text fields, and Bool
        /// settings become checkboxes. Editable rows carry the setting key in Tag so the shared
        /// handlers know which setting to save. Unknown and Demo get no setting rows.
        /// </summary>
        private void LoadValues()
        {
            // Raised for the whole rebuild so that the text and checked values assigned below are
            // not saved back through the handlers.
            pauseTextWatcher = true;
            ClearAllSettings();
            ExternalAccessoryType type = externalAccessoryTypes[pedSpinner.SelectedItemPosition];

            // Unknown hides all three buttons, Demo shows only the connection test, and
            // VerifonePoint is the only type that also gets register and unregister.
            if (type == ExternalAccessoryType.Unknown)
            {
                register.Visibility = ViewStates.Gone;
                unregister.Visibility = ViewStates.Gone;
                testConnection.Visibility = ViewStates.Gone;
            }
            else if (type == ExternalAccessoryType.Demo)
            {
                register.Visibility = ViewStates.Gone;
                unregister.Visibility = ViewStates.Gone;
                testConnection.Visibility = ViewStates.Visible;
            }
            else
            {
                if (type == ExternalAccessoryType.VerifonePoint)
                {
                    register.Visibility = ViewStates.Visible;
                    unregister.Visibility = ViewStates.Visible;
                    testConnection.Visibility = ViewStates.Visible;
                }
                else
                {
                    register.Visibility = ViewStates.Gone;
                    unregister.Visibility = ViewStates.Gone;
                    testConnection.Visibility = ViewStates.Visible;
                }

                //Reading fields
                List<Setting> list = AppData.SettingsService.GetPaymentProviderSettings();
                foreach (var setting in list)
                {
                    if (setting.IsReadOnly)
                    {
                        var l = LayoutInflater.Inflate(Resource.Layout.fragment_readonly_settings, null);
                        var label = l.FindViewById<TextView>(Resource.Id.readonlyLabel);
                        var value = l.FindViewById<TextView>(Resource.Id.readonlyValue);

                        label.Text = setting.Description;
                        if (setting.Type == DataType.DateTime)
                        {
                            // The "d" format gives the short date pattern of the current culture,
                            // without the time.
                            value.Text = ((DateTime)setting.Value).ToString("d");
                        }
                        else
                        {
                            value.Text = setting.Value.ToString();
                        }

                        settingsContainer.AddView(l);
                    }
                    else
                    {
                        if (setting.Type == DataType.String || setting.Type == DataType.Int || setting.Type == DataType.Float)
                        {
                            var l = LayoutInflater.Inflate(Resource.Layout.fragment_pax_edittext_settings, null);
                            var layout = l.FindViewById<TextInputLayout>(Resource.Id.paxSettingLayout);
                            var edit = l.FindViewById<TextInputEditText>(Resource.Id.paxSettingValue);

                            layout.Hint = setting.Description;
                            // The key's int value is stored so AfterTextChanged can cast it back
                            // to SettingType when the field is edited.
                            edit.Tag = (int)setting.Key;
                            edit.Text = setting.Value.ToString();

                            if (setting.Type == DataType.String)
                            {
                                // Sensitive values are masked by adding the password variation to
                                // the input class; Int and Float both use the number keyboard.
                                edit.InputType = setting.SensitiveData ? InputTypes.TextVariationPassword | InputTypes.ClassText : InputTypes.ClassText;
                            }
                            else if (setting.Type == DataType.Int)
                            {
                                edit.InputType = setting.SensitiveData ? InputTypes.NumberVariationPassword | InputTypes.ClassNumber : InputTypes.ClassNumber;
                            }
                            else if (setting.Type == DataType.Float)
                            {
                                edit.InputType = setting.SensitiveData ? InputTypes.NumberVariationPassword | InputTypes.ClassNumber : InputTypes.ClassNumber;
                            }

                            edit.AddTextChangedListener(this);
                            // Tracked so ClearAllSettings can detach this watcher before the row
                            // is removed.
                            viewsToUnsub.Add(edit);

                            settingsContainer.AddView(l);
                        }
                        else if (setting.Type == DataType.Bool)
                        {
                            var l = LayoutInflater.Inflate(Resource.Layout.fragment_pax_checkbox_settings, null);
                            var checkBox = l.FindViewById<CheckBox>(Resource.Id.paxSettingCheckbox);
                            checkBox.Text = setting.Description;
                            checkBox.Checked = (bool)setting.Value;

                            // As with the text fields, the key in Tag is how OnCheckedChanged
                            // finds the setting to update.
                            checkBox.Tag = (int)setting.Key;
                            checkBox.SetOnCheckedChangeListener(this);

                            settingsContainer.AddView(l);
                        }
                    }
                }
            }

            // Cleared before LoadPrinters, so the printer controls that are later filled by the
            // selection handler react to edits again.
            pauseTextWatcher = false;

            //Load printers
            LoadPrinters();
        }

        /// <summary>
        /// One watcher serves the print width, the network address and every generated text field.
        /// The IEditable argument does not say which field changed, so the edited field is taken to
        /// be the one holding focus. Text that changes in a field without focus is not saved. A
        /// value is saved only when it passes its check; otherwise the field's layout shows an
        /// error and the stored value stays as it was.
        /// </summary>
        public void AfterTextChanged(IEditable s)
        {
            if (pauseTextWatcher) return;

            TextInputEditText et = Activity.CurrentFocus as TextInputEditText;
            if (et != null)
            {
                try
                {
                    if (et == printWidth)
                    {
                        // Only a whole number is saved. For example, "48" stores 48 under
                        // PrinterPrintWidth, while "4a" or an empty field shows the width error.
                        if (!int.TryParse(printWidth.Text, out var p))
                        {
                            printWidthLayout.Error = GetString(Resource.String.ext_settings_printer_print_width_error);
                            printWidthLayout.ErrorEnabled = true;
                        }
                        else
                        {
                            printWidthLayout.Error = string.Empty;
                            printWidthLayout.ErrorEnabled = false;

                            PreferenceUtils.SetInt(Activity, "PrinterPrintWidth", p);
                        }
                    }
                    else if (et == printerNetworkAddress)
                    {
                        // Empty text or text that IPAddress.TryParse rejects shows the error; a
                        // valid address is stored as the parsed address's ToString form rather
                        // than as the raw text.
                        if (string.IsNullOrEmpty(printerNetworkAddress.Text) ||
                            !IPAddress.TryParse(printerNetworkAddress.Text, out var p))
                        {
                            printerNetworkAddressLayout.Error = GetString(Resource.String.ext_settings_printer_network_address_invalid);
                            printerNetworkAddressLayout.ErrorEnabled = true;
                        }
                        else
                        {
                            printerNetworkAddressLayout.Error = string.Empty;
                            printerNetworkAddressLayout.ErrorEnabled = false;

                            PreferenceUtils.SetString(Activity, "PrinterIpAddress", p.ToString());
                        }
                    }
                    else
                    {
                        // Generated provider fields are recognised by the setting key in Tag; the
                        // text is passed on unparsed, and the setting service decides whether it
                        // fits the setting's type.
                        if (et.Tag != null)
                        {
                            AppData.SettingsService.SetPaymentProviderSetting((SettingType)(int)et.Tag, et.Text);
                            var parentLayout = (TextInputLayout)et.Parent.Parent; //Parent is EditText's "FrameLayout"
                            parentLayout.Error = string.Empty;
                            parentLayout.ErrorEnabled = false;
                            
                        }
                    }
                }
                catch (System.Exception)
                {
                    string errorMessage = GetString(Resource.String.ext_settings_values_invalid);
                    var parentLayout = (TextInputLayout)et.Parent.Parent; //Parent is EditText's "FrameLayout"
                    parentLayout.Error = errorMessage;
                    parentLayout.ErrorEnabled = true;
                }
            }
        }

        public void BeforeTextChanged(ICharSequence s, int start, int count, int after) { }
        public void OnTextChanged(ICharSequence s, int start, int before, int count) { }

        /// <summary>
        /// The receipt checkbox is handled first and only updates its preference. Any other
        /// checkbox is a generated provider setting, found through the key in its Tag, and its
        /// checked state is sent to the setting service.
        /// </summary>
        public async void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
        {
            if (pauseTextWatcher)
                return;

            if (buttonView.Id == Resource.Id.printerCheckBox)
            {
                PreferenceUtils.SetBool(Activity, "PrinterPrintReceiptsWithTransactionReceipt", isChecked);
                return;
            }
    
            if (buttonView is CheckBox cb && cb.Tag != null)
            {
                AppData.SettingsService.SetPaymentProviderSetting((SettingType)(int)cb.Tag, cb.Checked);
            }
        }



        /// <summary>
        /// The dialog is kept in a field, not a local variable, so OnProgressUpdate can show
        /// pairing messages in it. The handler is attached only while PairDeviceAsync runs, and the
        /// field is cleared afterwards so a late event changes nothing.
        /// </summary>
        private async void RegisterDevice()
        {
            progressDialog = new PosProgressDialog(Activity);
            
            progressDialog.Show();
            AppData.SettingsService.PairEvent += OnProgressUpdate;
            bool success = await AppData.SettingsService.PairDeviceAsync();
            AppData.SettingsService.PairEvent -= OnProgressUpdate;
            progressDialog.Hide();
            progressDialog = null;

            AsyncDialog dialog = new AsyncDialog(Activity);
            dialog.SetPositiveButton(Resource.String.ok);

            if (success)
                dialog.SetMessage(Resource.String.ext_settings_register_success);
            else
                dialog.SetMessage(Resource.String.ext_settings_register_failed);

            await dialog.Show();
        }

        /// <summary>
        /// Raised by the setting service during pairing; e is the text to show in the progress
        /// dialog, and the call does nothing when no dialog is open.
        /// </summary>
        private void OnProgressUpdate(object sender, string e)
        {
            progressDialog?.SetMessage(e);
        }

        /// <summary>
        /// Shows a fixed message while UnpairDeviceAsync runs, then reports its result in a dialog
        /// with one OK button.
        /// </summary>
        private async void UnregisterDevice()
        {
            PosProgressDialog progressDialog = new PosProgressDialog(Activity);
            progressDialog.SetMessage(GetString(Resource.String.ext_settings_register_unregistering));
            progressDialog.Show();
            bool success = await AppData.SettingsService.UnpairDeviceAsync();
            progressDialog.Hide();

            AsyncDialog dialog = new AsyncDialog(Activity);
            dialog.SetPositiveButton(Resource.String.ok);

            if(success)
                dialog.SetMessage(Resource.String.ext_settings_unregister_success);
            else
                dialog.SetMessage(Resource.String.ext_settings_unregister_failed);

            await dialog.Show();
        }

        /// <summary>
        /// Any status other than Connected is reported as a failed test.
        /// </summary>
        private async void TestConnection()
        {
            PosProgressDialog progressDialog = new PosProgressDialog(Activity);
            progressDialog.SetMessage(GetString(Resource.String.ext_settings_ped_testconnection_message));
            progressDialog.Show();
            ConnectionStatus connectionStatus = await AppData.SettingsService.GetConnectionStatus();
            progressDialog.Hide();

            AsyncDialog dialog = new AsyncDialog(Activity);
            dialog.SetPositiveButton(Resource.String.ok);

            if(connectionStatus == ConnectionStatus.Connected)
                dialog.SetMessage(Resource.String.ext_settings_ped_testconnection_success);
            else
                dialog.SetMessage(Resource.String.ext_settings_ped_testconnection_failed);

            await dialog.Show();
        }

        #region IOnItemSelectedListener
        /// <summary>
        /// Handles all five spinners by view id. Each case turns the selected position into an item
        /// from the list that filled that spinner, and saves it.
        /// </summary>
        public void OnItemSelected(AdapterView parent, View view, int position, long id)
        {
            switch (parent.Id)
            {
                case Resource.Id.pedSpinner:
                {
                    // Saving the device and calling LoadValues replaces the setting rows with
                    // those for the new device and rebuilds the printer list.
                    ExternalAccessoryType externalAccessoryType = externalAccessoryTypes[pedSpinner.SelectedItemPosition];

                    AppData.SettingsService.SetPaymentServiceProvider(externalAccessoryType);
  
                    PreferenceUtils.SetInt(Activity, "SelectedExternalAccessory", (int)externalAccessoryType);

                    LoadValues();
                }
                    break;
                
                case Resource.Id.printerSpinner:
                {
                    // Changing printer stores the type, tells printModel to drop its current
                    // printer, and then shows only the inputs this printer type needs: Bluetooth
                    // device, network address, model, language and print width.
                    PrinterTypes printerType = printerTypes[printerSpinner.SelectedItemPosition];
                    
                    PreferenceUtils.SetInt(Activity, "SelectedPrinter", (int)printerType);

                    printModel.ClearPrinter();
                    
                    PrinterConnectionTypes type = printModel.PrinterConnectionType(printerType, Context);
                    if (type == PrinterConnectionTypes.Bluetooth)
                    {
                        var adapter = BluetoothAdapter.DefaultAdapter;
                        if (adapter != null)
                        {
                            // The Bluetooth spinner is filled and shown only when an adapter
                            // exists and at least one device is bonded. Otherwise the visibility
                            // of the Bluetooth and address inputs is left as it was.
                            if (adapter.BondedDevices?.Count > 0)
                            {
                                // The device names are added in pairedDevices order, which keeps
                                // spinner positions and list indexes the same for the Bluetooth
                                // case below.
                                pairedDevices = adapter.BondedDevices.ToList();
                                List<string> list = new List<string>();
                                foreach (var device in pairedDevices)
                                {
                                    list.Add(device.Name);
                                }

                                printerBluetoothSpinnerAdapter.Clear();
                                printerBluetoothSpinnerAdapter.AddAll(list);

                                // The saved device is matched by its address, not by its position,
                                // because the bonded list can change between visits.
                                string previousAddress = PreferenceUtils.GetString(Activity, "PrinterBluetoothAddress", "");
                                if (!string.IsNullOrEmpty(previousAddress))
                                {
                                    var savedPrinter = pairedDevices.FirstOrDefault(x => x.Address == previousAddress);
                                    if (savedPrinter != null)
                                    {
                                        printerBluetoothSpinner.SetSelection(pairedDevices.IndexOf(savedPrinter));
                                    }
                                }

                                printerNetworkAddressLayout.Visibility = ViewStates.Gone;
                                printerBluetoothTitle.Visibility = ViewStates.Visible;
                                printerBluetoothSpinner.Visibility = ViewStates.Visible;
                            }
                        }
                    }
                    else if (type == PrinterConnectionTypes.Network)
                    {
                        printerBluetoothTitle.Visibility = ViewStates.Gone;
                        printerBluetoothSpinner.Visibility = ViewStates.Gone;
                        
                        printerNetworkAddressLayout.Visibility = ViewStates.Visible;
                        // The address field is filled from the saved preference; AfterTextChanged
                        // only saves it again if this field has focus.
                        printerNetworkAddress.Text = PreferenceUtils.GetString(Activity, "PrinterIpAddress", "");
                    }
                    else
                    {
                        printerNetworkAddressLayout.Visibility = ViewStates.Gone;
                        
                        printerBluetoothTitle.Visibility = ViewStates.Gone;
                        printerBluetoothSpinner.Visibility = ViewStates.Gone;
                    }

                    printerModels = printModel.PrinterModels(printerType, Activity);
                    if (printerModels?.Count > 0)
                    {
                        printerModelTitle.Visibility = ViewStates.Visible;
                        printerModelSpinner.Visibility = ViewStates.Visible;
                        
                        printerModelSpinnerAdapter.Clear();
                        printerModelSpinnerAdapter.AddAll(printerModels);
                        
                        int previousModel = PreferenceUtils.GetInt(Activity, "PrinterModel", 0);
                        // If the stored value is not in the list, FirstOrDefault returns the
                        // enum's default value. The spinner's selection changes only when the
                        // value found is not None.
                        var savedModel = printerModels.FirstOrDefault(x => (int)x == previousModel);
                        if (savedModel != PrinterModels.None)
                        {
                            printerModelSpinner.SetSelection(printerModels.IndexOf(savedModel));
                        }
                    }
                    else
                    {
                        printerModelTitle.Visibility = ViewStates.Gone;
                        printerModelSpinner.Visibility = ViewStates.Gone;
                    }

                    printerLanguages = printModel.PrinterLanguages(printerType, Activity);
                    if (printerLanguages?.Count > 0)
                    {
                        printerLanguageTitle.Visibility = ViewStates.Visible;
                        printerLanguageSpinner.Visibility = ViewStates.Visible;
                        
                        printerLanguageSpinnerAdapter.Clear();
                        printerLanguageSpinnerAdapter.AddAll(printerLanguages);

                        int previousLanguage = PreferenceUtils.GetInt(Activity, "PrinterLanguage", 0);
                        // Same lookup as for models: the saved language is selected only when it
                        // is in the list and is not None.
                        var savedLanguage = printerLanguages.FirstOrDefault(x => (int)x == previousLanguage);
                        if (savedLanguage != PrinterLanguages.None)
                        {
                            printerLanguageSpinner.SetSelection(printerLanguages.IndexOf(savedLanguage));
                        }
                    }
                    else
                    {
                        printerLanguageTitle.Visibility = ViewStates.Gone;
                        printerLanguageSpinner.Visibility = ViewStates.Gone;
                    }

                    if (printModel.PrinterUsesPrintWidth(printerType, Context))
                    {
                        // do not overwrite existing 
                        if (string.IsNullOrEmpty(printWidth.Text))
                        {
                            // An empty field is filled from the saved width, or 48 if none was
                            // saved; text already in the field is kept.
                            int printWidthVal = PreferenceUtils.GetInt(Activity, "PrinterPrintWidth", 48);
                            printWidth.Text = printWidthVal.ToString();
                        }

                        printWidthLayout.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        printWidthLayout.Visibility = ViewStates.Gone;
                    }
                }
                    break;
                
                case Resource.Id.printerBluetoothSpinner:
                {
                    // The position indexes pairedDevices directly, because the spinner was filled
                    // from that list in the same order.
                    var device = pairedDevices[printerBluetoothSpinner.SelectedItemPosition];
                    PreferenceUtils.SetString(Activity, "PrinterBluetoothAddress", device.Address);
                }
                    break;
                
                case Resource.Id.printerModelSpinner:
                {
                    // The model and language positions likewise index printerModels and
                    // printerLanguages, which were filled in spinner order by the printer case.
                    var model = printerModels[printerModelSpinner.SelectedItemPosition];
                    PreferenceUtils.SetInt(Activity, "PrinterModel", (int)model);
                }
                    break;
                
                case Resource.Id.printerLanguageSpinner:
                {
                    var language = printerLanguages[printerLanguageSpinner.SelectedItemPosition];
                    PreferenceUtils.SetInt(Activity, "PrinterLanguage", (int)language);
                }
                    break;
            }
        }

        public void OnNothingSelected(AdapterView parent) { }
        #endregion

        /// <summary>
        /// The three button handlers are async void, so each click starts its operation and returns
        /// without waiting for it to finish.
        /// </summary>
        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.register:
                {
                    RegisterDevice();
                }
                    break;
                
                case Resource.Id.unregister:
                {
                    UnregisterDevice();
                }
                    break;
                
                case Resource.Id.testconnection:
                {
                    TestConnection();
                }
                    break;
            }
        }
    }
}
