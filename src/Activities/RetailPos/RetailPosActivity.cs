/*
 * Runs the retail point-of-sale screen: it hosts the sale fragment and builds the side drawer of
 * sale actions (void, total discounts, suspend, lookup, return, tender lines). Drawer choices
 * arrive in ItemSelected as integer action types cast back to PosActionTypes. Discount choices
 * open a numpad activity for a result, and OnActivityResult routes the entered value through a
 * staff-limit check before applying it. Void and suspend go back to the home screen only when the
 * TransactionModel call reports success. The drawer is rebuilt when the transaction changes or
 * connectivity changes, so discount subtitles and the suspend item's enabled state stay current.
 */
using Android.App;
using Presentation.Activities.Base;
using System.Collections.Generic;
using Presentation.Adapters;
using Android.OS;
using Presentation.Utils;
using Android.Content;
using AndroidX.Fragment.App;
using LSPay.Domain;
using Presentation.Models;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.Domain.DataModel.Base;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions.Discounts;
using static Presentation.Utils.Utils;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using Presentation.Dialogs;
using LSRetail.Omni.GUIExtensions.Android.Dialog;
using Presentation.Activities.RetailHome;
using Android.Runtime;
using Presentation.Activities.RetailItemDetail;
using Presentation.Activities.LoyaltyOrCustomer;
using Presentation.Activities.PluMenu;
using Presentation.Activities.RetailItemSearch;
using Presentation.Activities.Numpad;
using Presentation.Activities.TenderLine;
using Android.Views;
using static Presentation.Adapters.RetailPosDrawerAdapter;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using System;
using QRReader;
using LSRetail.Omni.Domain.DataModel.Pos.Barcodes;
using System.Linq;
using ZXing.Mobile;
using Result = ZXing.Result;
using QRReader.Enum;
using QRReader.Objects.ParseResult;
using Presentation.Activities.LoyaltyContact;
using Presentation.Activities.Customer;

namespace Presentation.Activities.RetailPos
{
    /// <summary>
    /// Because the activity declares screen size and orientation changes, Android does not recreate
    /// it on rotation; it receives the change instead.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class RetailPosActivity : PosDrawerMasterDetailActivity
    {

        #region Variables

        /// <summary>
        /// Request codes for the numpad activity, compared in OnActivityResult to tell a percentage
        /// result from an amount result.
        /// </summary>
        private const int TotalDiscountPercentResult = 0;
        private const int TotalDiscountAmountResult = 1;
        /// <summary>
        /// Drawer action codes; each drawer item stores one as an int ActionType, and ItemSelected
        /// casts it back.
        /// </summary>
        private enum PosActionTypes
		{
			None,
			Void,
			DiscountPercentage,
			DiscountAmount,
			Suspend,
			Lookup,
			Return,
			TenderLines
		}
        /// <summary>
        /// Performs void, suspend, discount and return operations on the current transaction for
        /// the drawer actions.
        /// </summary>
        private TransactionModel transactionModel;

        #endregion

        #region Properties

        protected override int WindowBackgroundColor
        {
            get { return Resource.Color.background; }  // standard background color
        }

        #endregion

        #region Main Methods

        /// <summary>
        /// Enables the barcode scanner and connection banner, then creates the transaction model.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            HasBarcodeScanner = true;
            HasConnectionBanner = true;
            base.OnCreate(bundle);
			transactionModel = new TransactionModel(this);

            // A null bundle means a first creation; on re-creation the fragment manager restores
            // the existing fragment, so replacing it again here would be redundant.
            if (bundle == null)
            {
                AndroidX.Fragment.App.FragmentTransaction fragmentTransaction = SupportFragmentManager.BeginTransaction();
                fragmentTransaction.Replace(ContentId, RetailPosFragment.NewInstance());
                fragmentTransaction.Commit();
            }
        }

        public override void BroadcastReceived(Intent intent)
        {
            base.BroadcastReceived(intent);

            if (intent.Action == BroadcastUtils.TransactionUpdated)
            {
                UpdateDrawer();
            }
        }

        /// <summary>
        /// Builds the drawer under three headers; discount subtitles show only the manual discount
        /// type currently in effect, and suspend is enabled only while the network is connected.
        /// </summary>
        protected override List<RetailPosDrawerAdapter.DrawerMenuItem> CreateItems()
        {
            List<RetailPosDrawerAdapter.DrawerMenuItem> items = new List<RetailPosDrawerAdapter.DrawerMenuItem>();

            string discountAmount = string.Empty;
            string discountPercentage = string.Empty;
            // Example: a manual discount with entry type Percentage and Percentage 15 fills only
            // the percentage subtitle, leaving the amount subtitle empty.
            if (AppData.Transaction != null && AppData.Transaction.ManualDiscount != null)
            {
                Discount discount = AppData.Transaction.ManualDiscount;
                if (discount.EntryType == DiscountEntryType.DiscountAmount)
                {
                    // An amount discount of zero or less leaves the subtitle empty; a positive one
                    // is formatted in the store currency using the device decimal format.
                    if (discount.Amount.Value > 0)
                        discountAmount = string.Format(GetString(Resource.String.total_discount_amount), new Money(discount.Amount.Value, AppData.Transaction.Terminal.Store.Currency)
                                                                                                                    .RoundForDisplay(true, DecimalUtils.GetDecimalFormat(this)));
                }

                if (discount.EntryType == DiscountEntryType.Percentage)
                    discountPercentage = string.Format(GetString(Resource.String.total_discount_percent), discount.Percentage);
            }

            items.Add(new DrawerMenuItem { Title = Resources.GetString(Resource.String.overview), IsHeader = true });
			items.Add(new DrawerMenuItem { Title = Resources.GetString(Resource.String.void_all), Image = Resource.Drawable.ic_nav_void, ActionType = (int)PosActionTypes.Void, IsEnabled = true });
			items.Add(new DrawerMenuItem { Title = Resources.GetString(Resource.String.total_discount), Subtitle = discountPercentage, Image = Resource.Drawable.ic_nav_discount, ActionType = (int)PosActionTypes.DiscountPercentage, IsEnabled = true });
			items.Add(new DrawerMenuItem { Title = Resources.GetString(Resource.String.total_amount), Subtitle = discountAmount, Image = Resource.Drawable.ic_nav_amount, ActionType = (int)PosActionTypes.DiscountAmount, IsEnabled = true });
            items.Add(new DrawerMenuItem { Title = Resources.GetString(Resource.String.suspend), Image = Resource.Drawable.ic_nav_suspend, ActionType = (int)PosActionTypes.Suspend, IsEnabled = AppData.NetworkManagerGetCurrent(this).IsConnected });

            items.Add(new DrawerMenuItem { Title = Resources.GetString(Resource.String.actions), IsHeader = true });
			items.Add(new DrawerMenuItem { Title = Resources.GetString(Resource.String.lookup), Image = Resource.Drawable.ic_nav_lookup, ActionType = (int)PosActionTypes.Lookup, IsEnabled = true });
			items.Add(new DrawerMenuItem { Title = Resources.GetString(Resource.String.return_action), Image = Resource.Drawable.ic_nav_return, ActionType = (int)PosActionTypes.Return, IsEnabled = true });

            items.Add(new DrawerMenuItem { Title = Resources.GetString(Resource.String.search), IsHeader = true });
			items.Add(new DrawerMenuItem { Title = Resources.GetString(Resource.String.tender_lines), Image = Resource.Drawable.ic_nav_tender, ActionType = (int)PosActionTypes.TenderLines, IsEnabled = true });

            return items;
        }

        /// <summary>
        /// Back does not navigate away; it asks to void the sale, and only a confirmed void leaves
        /// the screen.
        /// </summary>
        public override void OnBackPressed()
        {
            VoidTransaction();
        }

        /// <summary>
        /// On a tablet with the UseLandscape preference set, the four listed screens open as a
        /// detail fragment beside the sale, taking the intent extras as fragment arguments. Only
        /// these four types are handled in that mode. Otherwise the intent is aimed at classType
        /// and started from the given fragment.
        /// </summary>
        public void StartActivity(PosFragment fragment, Intent intent, Type classType)
        {
            if (IsTablet && PreferenceUtils.GetBool(this, "UseLandscape", false))
            {
                if (classType == typeof(RetailItemActivity))
                {
                    RetailItemFragment newFrag = RetailItemFragment.NewInstance(false);
                    newFrag.Arguments = intent.Extras;
                    ReplaceDetailFragment(newFrag);
                    return;
                }
                else if (classType == typeof(LoyaltyOrCustomerActivity))
                {
                    LoyaltyOrCustomerFragment newFrag = LoyaltyOrCustomerFragment.NewInstance();
                    newFrag.Arguments = intent.Extras;
                    ReplaceDetailFragment(newFrag);
                    return;
                }
                else if (classType == typeof(PluMenuActivity))
                {
                    Presentation.Activities.PluMenu.PluMenuFragment newFrag = Presentation.Activities.PluMenu.PluMenuFragment.NewInstance();
                    newFrag.Arguments = intent.Extras;
                    ReplaceDetailFragment(newFrag);
                    return;
                }
                else if (classType == typeof(RetailItemSearchActivity))
                {
                    RetailItemSearchFragment newFrag = RetailItemSearchFragment.NewInstance(false, RetailItemSearchFragment.RetailItemSearchMode.ItemSearch);
                    newFrag.Arguments = intent.Extras;
                    ReplaceDetailFragment(newFrag);
                    return;
                }
            }
            else
            {
                intent.SetClass(this, classType);
                fragment.StartActivity(intent);
            }
        }

        /// <summary>
        /// Handles a drawer choice; the drawer is closed after every action, including those that
        /// start another activity.
        /// </summary>
        protected override void ItemSelected(int actionType)
        {
            PosActionTypes action = (PosActionTypes)actionType;
			switch (action)
			{
				case PosActionTypes.Void:
					VoidTransaction();
					break;
				case PosActionTypes.DiscountPercentage:
				{
					Intent intent1 = new Intent();
					intent1.SetClass(this, typeof(NumpadActivity));
					// The numpad is pre-filled only when the existing manual discount is a
					// positive percentage; an amount discount or no discount opens it empty.
					if (AppData.Transaction != null && AppData.Transaction.ManualDiscount != null)
					{
						if (AppData.Transaction.ManualDiscount.EntryType == DiscountEntryType.Percentage && AppData.Transaction.ManualDiscount.Percentage > 0)
							intent1.PutExtra(BundleUtils.NumpadDefaultAmount, AppData.Transaction.ManualDiscount.Percentage.ToString());
					}
					intent1.PutExtra(BundleUtils.NumpadMode, (int)NumpadFragment.NumpadMode.PercentigeInput);
					intent1.PutExtra(BundleUtils.NumpadTitle, Resources.GetString(Resource.String.total_discount));
					intent1.PutExtra(BundleUtils.NumpadPrompt, Resources.GetString(Resource.String.total_discount_percent_prompt));
					StartActivityForResult(intent1, TotalDiscountPercentResult);
					break;
				}
				case PosActionTypes.DiscountAmount:
				{
					Intent intent2 = new Intent();
					intent2.SetClass(this, typeof(NumpadActivity));
					// Mirrors the percentage case: only a positive amount discount pre-fills the
					// numpad.
					if (AppData.Transaction != null && AppData.Transaction.ManualDiscount != null)
					{
						if (AppData.Transaction.ManualDiscount.EntryType == DiscountEntryType.DiscountAmount && AppData.Transaction.ManualDiscount.Amount.Value > 0)
							intent2.PutExtra(BundleUtils.NumpadDefaultAmount, AppData.Transaction.ManualDiscount.Amount.Value.ToString());
					}
					intent2.PutExtra(BundleUtils.NumpadMode, (int)NumpadFragment.NumpadMode.CurrencyInput);
					intent2.PutExtra(BundleUtils.NumpadTitle, Resources.GetString(Resource.String.total_amount));
					intent2.PutExtra(BundleUtils.NumpadPrompt, Resources.GetString(Resource.String.total_discount_amount_prompt));
					StartActivityForResult(intent2, TotalDiscountAmountResult);
					break;
				}
				case PosActionTypes.Suspend:	// suspend sale
				{
					// Connectivity is checked again at selection time because the drawer's enabled
					// state can lag behind the network.
					if (AppData.NetworkManagerGetCurrent(this).IsConnected)
						SuspendTransaction();
					break;
				}
				case PosActionTypes.Lookup:
				{
					Intent intent = new Intent();
					intent.SetClass(this, typeof(RetailItemSearchActivity));
					intent.PutExtra(BundleUtils.SearchMode, (int)RetailItemSearchFragment.RetailItemSearchMode.ItemSearch);
					StartActivity(intent);
					break;
				}
				case PosActionTypes.Return:
					// Marks the next sale line as a return; the fragment shows the return
					// indicator when its broadcast refresh reads ReturnNextSaleLine.
					transactionModel.ReturnNextSaleLine();
					break;
				case PosActionTypes.TenderLines:
				{
					Intent intent = new Intent();
					intent.SetClass(this, typeof(TenderLineActivity));
					StartActivity(intent);
					break;
				}
 			}
            CloseDrawer();
        }

        /// <summary>
        /// The model shows its own dialog during the remote suspend; on success the home screen is
        /// brought forward with ClearTop and SingleTop, which removes the activities above it from
        /// the task.
        /// </summary>
        private async void SuspendTransaction()
        {
            if (await transactionModel.SuspendTransactionRemotelyWithDialog())
			{
                Intent intent = new Intent();
                intent.SetClass(this, typeof(RetailHomeActivity));
                intent.AddFlags(ActivityFlags.ClearTop);
                intent.AddFlags(ActivityFlags.SingleTop);
                StartActivity(intent);
            }
        }

        /// <summary>
        /// Only a confirmed and completed void returns to the home screen; a cancelled confirmation
        /// leaves the sale open.
        /// </summary>
        private async void VoidTransaction()
        {
            if (await transactionModel.VoidTransactionWithConfirmation())
            {
                Intent intent = new Intent();
                intent.SetClass(this, typeof(RetailHomeActivity));
                intent.AddFlags(ActivityFlags.ClearTop);
                intent.AddFlags(ActivityFlags.SingleTop);
                StartActivity(intent);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Rebuilds the drawer so the suspend item follows the new connection state.
        /// </summary>
        protected override void NetworkChanged(bool isConnected)
        {
            base.NetworkChanged(isConnected);
			UpdateDrawer();
        }

        /// <summary>
        /// A result that is not Ok, such as a cancelled numpad, is ignored. If the returned text
        /// does not parse, TryParse leaves total at 0 and that 0 is passed on.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == TotalDiscountPercentResult && resultCode == Android.App.Result.Ok)
            {
                decimal total;
                decimal.TryParse(data.Extras.GetString(BundleUtils.NumpadResult), out total);
                TotalDiscountPercent(total);
            }
            else if (requestCode == TotalDiscountAmountResult && resultCode == Android.App.Result.Ok)
            {
                decimal total;
                decimal.TryParse(data.Extras.GetString(BundleUtils.NumpadResult), out total);
                TotalDiscountAmount(total);
            }
        }

        /// <summary>
        /// Asks for manager permission when the amount exceeds the staff member's maximum total
        /// discount amount; a non-positive dialog result abandons the discount.
        /// </summary>
        private async void TotalDiscountAmount(decimal amount)
        {
            try
            {
                if (AppData.TerminalGetCurrent(this).Staff.MaxTotalDiscountAmount() < amount)
                {
                    AsyncDialog.PosDialogResult managerPermissionResult =
                        await new ManagerPermissionDialog(this, PermissionEntry.DiscountOverMaximum).Show();
                    if (managerPermissionResult != AsyncDialog.PosDialogResult.Positive)
                        return;
                }
            }
            catch(LSOmniException exc)
            {
                // When the amount limit cannot be read and the status is
                // TotalDiscountMaximumAmount, the limit is taken as a percentage of the gross
                // amount. Example: max percent 10 and gross 200 give a limit of 20, so an amount
                // of 25 needs manager permission. Any other LSOmniException is rethrown.
                if (exc.StatusCode == StatusCode.TotalDiscountMaximumAmount)
                {
                    if ((AppData.TerminalGetCurrent(this).Staff.MaxTotalDiscountPercent() / 100) * AppData.Transaction.GrossAmount.Value < amount)
                    {
                        AsyncDialog.PosDialogResult managerPermissionResult =
                            await new ManagerPermissionDialog(this, PermissionEntry.DiscountOverMaximum).Show();
                        if (managerPermissionResult != AsyncDialog.PosDialogResult.Positive)
                            return;
                    }
                }
                else
                {
                    throw;
                }
            }

            // Reached when the amount is within the limit or a manager approved it.
            transactionModel.SetTransactionTotalDiscountAmount(amount);
        }

        /// <summary>
        /// Example: with a staff maximum of 10 percent, entering 15 opens the manager permission
        /// dialog, and the discount is set only if the result is Positive.
        /// </summary>
        private async void TotalDiscountPercent(decimal discount)
        {
            if (AppData.TerminalGetCurrent(this).Staff.MaxTotalDiscountPercent() < discount)
            {
                AsyncDialog.PosDialogResult managerPermissionResult = await new ManagerPermissionDialog(this, PermissionEntry.DiscountPercentage).Show();
                if (managerPermissionResult != AsyncDialog.PosDialogResult.Positive)
                    return;
            }

            transactionModel.SetTransactionManualDiscountPercent(discount);
        }

        #endregion
    }
}
