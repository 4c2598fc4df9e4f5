/*
 * Provides a keypad for entering currency amounts, quantities or percentages, and returns the
 * typed value to the hosting activity as a result intent. OnCreateView reads the mode and optional
 * limits from Arguments, and the mode sets the prefix, suffix, allowed decimal places and maximum.
 * Each key press edits the raw text in amountText and then calls UpdateAmount, which reads Amount
 * to redraw the display. While amountText is empty, a preset default amount is shown in a distinct
 * colour and is what the keypad returns. In foreign-currency mode an options menu lets the user
 * switch currency, which converts the original amount into a new default.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Base.Utils;
using LSRetail.Omni.Domain.DataModel.Pos.Currencies;
using LSRetail.Omni.GUIExtensions.NetStandard;
using Presentation.Activities.Base;
using Presentation.Models;
using Presentation.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using static Presentation.Utils.Utils;
using Presentation.Views;
using DecimalUtils = LSRetail.Omni.Domain.DataModel.Base.Utils.DecimalUtils;
using PosDecimalUtils = Presentation.Utils.Utils.DecimalUtils;

namespace Presentation.Activities.Numpad
{
    public class NumpadFragment : PosFragment, View.IOnClickListener, PopupMenu.IOnMenuItemClickListener
    {
        #region widgets

        private ColoredButton numberOne;
        private ColoredButton numberTwo;
        private ColoredButton numberThree;
        private ColoredButton numberFour;
        private ColoredButton numberFive;
        private ColoredButton numberSix;
        private ColoredButton numberSeven;
        private ColoredButton numberEight;
        private ColoredButton numberNine;
        private ColoredButton numberZero;
        private ColoredButton comma;
        private ColoredButton delete;
        private ColoredButton done;
        private TextView promptTextView;
        private TextView amountTextView;

        #endregion

        #region members

        /// <summary>
        /// Only the decimal scale of this value matters: it caps how many digits may follow the
        /// separator (0.01 allows two).
        /// </summary>
        private decimal decimalFactor;
        private NumpadMode mode;
        /// <summary>
        /// Returned while nothing has been typed; a currency switch in OnMenuItemClick recomputes
        /// it.
        /// </summary>
        private decimal defaultAmount;
        /// <summary>
        /// Amount in the base currency that OnMenuItemClick converts into the default for the
        /// selected currency.
        /// </summary>
        private decimal originalAmount;
        private decimal baseAmount;
        /// <summary>
        /// Only adds a minus sign to the display. Parsing allows no sign, so a typed value can
        /// never be negative.
        /// </summary>
        private bool negative;
        private Currency currency;
        private Currency basecurrency;
        private CurrencyModel currencyModel;
        private List<StoreTenderTypeCurrency> foreignCurrencies;
        /// <summary>
        /// Raw typed text in the numpad's decimal format. Empty means "use the default amount".
        /// </summary>
        private string amountText = string.Empty;
        private string amountPrefix = string.Empty;
        private string amountSuffix = string.Empty;
        /// <summary>
        /// Upper bound for a typed value. "NumpadMax" can replace it, and percentage mode forces it
        /// to 100.
        /// </summary>
        private decimal maxValue = 100000000;
        #endregion

        public enum NumpadMode
        {
            CurrencyInput,
            QtyNoDecimalPlacesInput,
            QtyDecimalPlacesInput,
            PercentigeInput,
            ForeignCurrencyInput,
            SpecificCurrencyInput,
        }

        public override Color TabletBackgroundColor => new Color(ContextCompat.GetColor(Activity, Resource.Color.numpad_background));

        /// <summary>
        /// The getter has side effects: a value above maxValue shows an alert and resets amountText
        /// to "0". Each read, including those from UpdateAmount, can therefore show the dialog.
        /// Once reset, the text is no longer empty, so the default amount is no longer used.
        /// </summary>
        public decimal Amount
        {
            get
            {
                if (UseDefaultAmount())
                {
                    return defaultAmount;
                }

                decimal result;
                try
                {
                    NumberFormatInfo numberSeparator = DecimalUtils.GetCultureInfo(PosDecimalUtils.GetDecimalFormat(Activity));
                    // Only a decimal point and thousands separators are allowed, so signs or stray
                    // characters fall to the general catch and give 0.
                    result = decimal.Parse(amountText, NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands, numberSeparator);
                }
                catch(OverflowException overflow)
                {
                    // On overflow the result is capped at maxValue and amountText is replaced with
                    // decimal.MaxValue's text. Since the result equals maxValue and is not greater
                    // than it, the alert below is not shown for this case.
                    result = maxValue;

                    amountText = decimal.MaxValue.ToString();
                }
                catch
                {
                    result = 0;
                }

                if(result > maxValue)
                {
                    var builder = new AlertDialog.Builder(Activity);
                    builder.SetMessage(string.Format(Activity.Resources.GetString(Resource.String.numpad_max_value), maxValue));
                    builder.SetPositiveButton(Resource.String.OK, (sender, args) => { });
                    builder.Show();

                    result = 0;
                    amountText = "0";
                }
                return result;
            }
        }

        public static NumpadFragment NewInstance()
        {
            return new NumpadFragment();
        }

        /// <summary>
        /// Sets up the keypad in a fixed order: the views first, then the optional arguments, then
        /// the mode switch. The switch runs last so percentage mode's maxValue of 100 overrides any
        /// "NumpadMax".
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            currencyModel = new CurrencyModel(Activity);
            View view = ViewUtils.Inflate(inflater, Resource.Layout.fragment_numpad, null, true);
            numberOne = view.FindViewById<ColoredButton>(Resource.Id.number_one);
            numberTwo = view.FindViewById<ColoredButton>(Resource.Id.number_two);
            numberThree = view.FindViewById<ColoredButton>(Resource.Id.number_three);
            numberFour = view.FindViewById<ColoredButton>(Resource.Id.number_four);
            numberFive = view.FindViewById<ColoredButton>(Resource.Id.number_five);
            numberSix = view.FindViewById<ColoredButton>(Resource.Id.number_six);
            numberSeven = view.FindViewById<ColoredButton>(Resource.Id.number_seven);
            numberEight = view.FindViewById<ColoredButton>(Resource.Id.number_eight);
            numberNine = view.FindViewById<ColoredButton>(Resource.Id.number_nine);
            numberZero = view.FindViewById<ColoredButton>(Resource.Id.number_zero);
            comma = view.FindViewById<ColoredButton>(Resource.Id.number_comma);
            delete = view.FindViewById<ColoredButton>(Resource.Id.number_delete);
            done = view.FindViewById<ColoredButton>(Resource.Id.number_done);
            // The comma key shows the configured decimal separator, and the same separator is used
            // when typing and parsing.
            comma.Text = DecimalUtils.GetDecimalSeparator(PosDecimalUtils.GetDecimalFormat(Activity));
            promptTextView = view.FindViewById<TextView>(Resource.Id.number_prompt);
            amountTextView = view.FindViewById<TextView>(Resource.Id.number_amount);
            numberOne.SetOnClickListener(this);
            numberTwo.SetOnClickListener(this);
            numberThree.SetOnClickListener(this);
            numberFour.SetOnClickListener(this);
            numberFive.SetOnClickListener(this);
            numberSix.SetOnClickListener(this);
            numberSeven.SetOnClickListener(this);
            numberEight.SetOnClickListener(this);
            numberNine.SetOnClickListener(this);
            numberZero.SetOnClickListener(this);
            comma.SetOnClickListener(this);
            delete.SetOnClickListener(this);
            done.SetOnClickListener(this);
            // A missing "NumpadMode" makes GetInt return 0, which is CurrencyInput.
            mode = (NumpadMode)Arguments.GetInt("NumpadMode");
            if (Arguments.ContainsKey("NumpadPrompt"))
            {
                promptTextView.Text = Arguments.GetString("NumpadPrompt");
            }

            if (Arguments.ContainsKey("NumpadNegative"))
            {
                negative = Arguments.GetBoolean("NumpadNegative");
            }

            if (Arguments.ContainsKey("NumpadDefaultAmount"))
            {
                NumberFormatInfo numberSeparator = DecimalUtils.GetCultureInfo(PosDecimalUtils.GetDecimalFormat(Activity));
                // If parsing fails, TryParse sets defaultAmount to 0, so a malformed default acts
                // like no default.
                Decimal.TryParse(Arguments.GetString("NumpadDefaultAmount"), NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands, numberSeparator, out defaultAmount);
                baseAmount = defaultAmount;
            }
            else
            {
                defaultAmount = 0;
            }

            if (Arguments.ContainsKey("NumpadOriginalAmount"))
            {
                NumberFormatInfo numberSeparator = DecimalUtils.GetCultureInfo(PosDecimalUtils.GetDecimalFormat(Activity));
                decimal.TryParse(Arguments.GetString("NumpadOriginalAmount"), NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands, numberSeparator, out originalAmount);
            }
            else
            {
                originalAmount = 0;
            }

            if (Arguments.ContainsKey("NumpadMax"))
            {
                decimal maxvalue = 0;
                NumberFormatInfo numberSeparator = DecimalUtils.GetCultureInfo(PosDecimalUtils.GetDecimalFormat(Activity));
                decimal.TryParse(Arguments.GetString("NumpadMax"), NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands, numberSeparator, out maxvalue);
                // A non-positive or unparsable "NumpadMax" keeps the built-in limit of 100000000.
                if(maxvalue > 0)
                {
                    maxValue = maxvalue;
                }
            }

            switch (mode)
            {
                // The currency's RoundOffAmount becomes decimalFactor, so its scale limits the
                // decimal places that can be typed.
                case NumpadMode.SpecificCurrencyInput:
                    string currentCurrencyId = string.Empty;
                    if (Arguments.ContainsKey("NumpadCurrency"))
                    {
                        currentCurrencyId = Arguments.GetString("NumpadCurrency");
                    }
                    currency = currencyModel.GetCurrency(currentCurrencyId);
                    amountSuffix = currency.Postfix;
                    amountPrefix = currency.Prefix;
                    decimalFactor = currency.RoundOffAmount;
                    break;

                case NumpadMode.ForeignCurrencyInput:
                    foreignCurrencies = currencyModel.GetStoreTenderTypeCurrencies();
                    // Only this mode turns on the fragment's options menu, so OnCreateOptionsMenu
                    // and the currency popup are reached only here.
                    HasOptionsMenu = true;
                    if (currency == null)
                    {
                        if (AppData.TerminalGetCurrent(Activity) != null && AppData.TerminalGetCurrent(Activity).Store != null)
                        {
                            currency = AppData.TerminalGetCurrent(Activity).Store.Currency;
                            // basecurrency is set only when the terminal has a store. The popup
                            // and OnMenuItemClick use it as the reference currency.
                            basecurrency = currency;
                        }
                        else
                        {
                            currency = new Currency();
                        }
                    }
                    amountSuffix = currency.Postfix;
                    amountPrefix = currency.Prefix;
                    decimalFactor = currency.RoundOffAmount;
                    break;

                case NumpadMode.CurrencyInput:
                    if (currency == null)
                    {
                        if (AppData.TerminalGetCurrent(Activity) != null && AppData.TerminalGetCurrent(Activity).Store != null)
                        {
                            currency = AppData.TerminalGetCurrent(Activity).Store.Currency;
                        }
                        else
                        {
                            currency = new Currency();
                        }
                    }
                    amountSuffix = currency.Postfix;
                    amountPrefix = currency.Prefix;
                    decimalFactor = currency.RoundOffAmount;
                    break;
                case NumpadMode.PercentigeInput:
                    decimalFactor = (decimal)0.01;
                    amountSuffix = "%";
                    maxValue = 100;
                    break;
                case NumpadMode.QtyDecimalPlacesInput:
                    // For a "NumpadDecimals" value of 3, 1 / 1000 gives 0.001, whose scale of 3
                    // allows three digits after the separator.
                    decimalFactor = 1 / (decimal)Math.Pow(10, Arguments.GetInt("NumpadDecimals"));
                    break;
                case NumpadMode.QtyNoDecimalPlacesInput:
                    decimalFactor = 1;
                    // With a factor of 1 the scale is 0; disabling the comma also stops the
                    // separator from being typed.
                    comma.Enabled = false;
                    break;
            }
            

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();

            // Draws the display on each resume, so the default amount appears before any key is
            // pressed.
            UpdateAmount();
        }

        /// <summary>
        /// A second separator is ignored, so the text holds at most one.
        /// </summary>
        private void AddCommaSeparator()
        {
            if (!amountText.Contains(DecimalUtils.GetDecimalSeparator(PosDecimalUtils.GetDecimalFormat(Activity))))
            {
                amountText += DecimalUtils.GetDecimalSeparator(PosDecimalUtils.GetDecimalFormat(Activity));
                UpdateAmount();
            }
        }

        private void AddNumberInBack(int number)
        {
            if (amountText.Contains(DecimalUtils.GetDecimalSeparator(PosDecimalUtils.GetDecimalFormat(Activity))))
            {
                string[] parts = amountText.Split(DecimalUtils.GetDecimalSeparator(PosDecimalUtils.GetDecimalFormat(Activity))[0]);
                // The flags word of decimal.GetBits keeps the scale in bits 16–23, which on a
                // little-endian device is byte 2 of the array. With decimalFactor 0.01, the scale
                // is 2, so "12,34" rejects a fifth digit. Digits before the separator are not
                // limited here.
                if (parts[1].Length >= BitConverter.GetBytes(decimal.GetBits(decimalFactor)[3])[2])
                {
                    return;
                }
            }
            amountText += number;
            UpdateAmount();
        }

        private void RemoveNumberInBack()
        {
            if (amountText.Length > 0)
            {
                // Removing the last character makes the text empty, which brings back the default
                // amount display.
                amountText = amountText.Remove((amountText.Length) - 1);
            }
            UpdateAmount();
        }

        private void UpdateAmount()
        {
            string displayText = String.Empty;
            // The money formatter is applied only to the default amount in currency modes. Typed
            // text is shown as parsed, so partial input such as "1,5" is not padded or rounded.
            if (UseDefaultAmount() && (mode == NumpadMode.CurrencyInput || mode == NumpadMode.ForeignCurrencyInput))
            {
                displayText = new Money(Amount, currency).RoundForDisplay(false, PosDecimalUtils.GetDecimalFormat(Activity));
            }
            else
            {
                NumberFormatInfo numberSeparator = DecimalUtils.GetCultureInfo(PosDecimalUtils.GetDecimalFormat(Activity));
                displayText = Amount.ToString(numberSeparator);
            }

            // Parsing "12," gives 12, which drops the separator. It is added back so the user sees
            // that the next digit goes after the decimal point.
            if (amountText.EndsWith(DecimalUtils.GetDecimalSeparator(PosDecimalUtils.GetDecimalFormat(Activity))))
            {
                displayText += DecimalUtils.GetDecimalSeparator(PosDecimalUtils.GetDecimalFormat(Activity));
            }
            string negativeText = string.Empty;
            if (negative)
            {
                negativeText = "-";
            }
            amountTextView.Text = amountPrefix + " " + negativeText + displayText + " " + amountSuffix;

            // The colour shows whether the display is the untyped default or the user's own input.
            if (UseDefaultAmount())
            {
                amountTextView.SetTextColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.numpad_default_value)));
            }
            else
            {
                amountTextView.SetTextColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.numpad_amount)));
            }
        }

        private bool UseDefaultAmount()
        {
            return string.IsNullOrEmpty(amountText);
        }

        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.number_zero:
                    AddNumberInBack(0);
                    break;

                case Resource.Id.number_one:
                    AddNumberInBack(1);
                    break;

                case Resource.Id.number_two:
                    AddNumberInBack(2);
                    break;

                case Resource.Id.number_three:
                    AddNumberInBack(3);
                    break;

                case Resource.Id.number_four:
                    AddNumberInBack(4);
                    break;

                case Resource.Id.number_five:
                    AddNumberInBack(5);
                    break;

                case Resource.Id.number_six:
                    AddNumberInBack(6);
                    break;

                case Resource.Id.number_seven:
                    AddNumberInBack(7);
                    break;

                case Resource.Id.number_eight:
                    AddNumberInBack(8);
                    break;

                case Resource.Id.number_nine:
                    AddNumberInBack(9);
                    break;

                case Resource.Id.number_delete:
                    RemoveNumberInBack();
                    break;

                case Resource.Id.number_comma:
                    AddCommaSeparator();
                    break;

                // The result is written with Amount.ToString(), which uses the current culture
                // rather than the numpad's separator format. A currency id is added only when a
                // currency was set, which is the case in the currency modes.
                case Resource.Id.number_done:
                    Intent returnIntent = new Intent();
                    returnIntent.PutExtra("NumpadResult", Amount.ToString());
                    if (currency != null)
                    {
                        returnIntent.PutExtra("NumpadCurrency", currency.Id);
                    }

                    Activity.SetResult(Android.App.Result.Ok, returnIntent);
                    Activity.Finish();
                    break;
            }
        }

        /// <summary>
        /// Shows the current currency id as the menu title. InvalidateOptionsMenu in
        /// OnMenuItemClick makes this run again after a switch.
        /// </summary>
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            inflater.Inflate(Resource.Menu.menu_terminal, menu);
            menu.FindItem(Resource.Id.menu_terminal)?.SetTitle(currency.Id);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menu_terminal)
            {
                PopupMenu popupMenu = new PopupMenu(Activity, Activity.FindViewById(Resource.Id.menu_terminal), Android.Views.GravityFlags.Right);
                popupMenu.SetOnMenuItemClickListener(this);
                // The base currency is listed first, and the loop skips any foreign entry with the
                // same id so it does not appear twice.
                popupMenu.Menu.Add(basecurrency.Id);

                foreach (StoreTenderTypeCurrency currency in foreignCurrencies)
                {
                    if (currency.Id != basecurrency.Id)
                    {
                        popupMenu.Menu.Add(currency.Id);
                    }
                }
                popupMenu.Show();
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// The popup item's text is the currency id added in OnOptionsItemSelected. Switching
        /// currency clears the typed text and recomputes the default.
        /// </summary>
        public bool OnMenuItemClick(IMenuItem item)
        {
            string id = item.ToString();
            currency = currencyModel.GetCurrency(id);

            amountSuffix = currency.Postfix;
            amountPrefix = currency.Prefix;
            decimalFactor = currency.RoundOffAmount;
            amountText = string.Empty;

            CurrencyExchRate exchRate = currencyModel.GetCurrencyExchRate(id);
            // With a base-currency original of 100 and a CurrencyFactor of 0.5, the foreign
            // default is 100 / 0.5 = 200. The value is then rounded with the currency's sales
            // rounding settings.
            Money val = new Money((currency.Id == basecurrency.Id) ? originalAmount: originalAmount  / exchRate.CurrencyFactor , currency);
            defaultAmount = val.RoundToUnit(val.Value, currency.RoundOffSales, currency.SaleRoundingMethod);

            UpdateAmount();
            (Activity as PosActivity).InvalidateOptionsMenu();

            // Returning false reports the click as not consumed.
            return false;
        }
    }
}
