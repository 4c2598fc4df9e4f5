/*
 * Runs the return-by-receipt screen. It fetches the original transaction by receipt number, starts
 * a refund transaction from it, and lists the receipt lines so each can be returned up to its
 * ReturnQuantity. Plus and minus taps on a line and scanned barcodes all end in ReturnItemClicked.
 * That method adds, grows or shrinks the matching line in AppData.Transaction, where returned
 * quantities are held as negative numbers. A child totals fragment sits beside the list, and
 * pulling to refresh recalculates the refund. The receipt is loaded on the first resume and kept
 * for barcode matching.
 */
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.SwipeRefreshLayout.Widget;
using LSPay.Domain.ExternalAccessoryManagement;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.GUIExtensions.Android.Dialog;
using Presentation.Activities.Base;
using Presentation.Activities.RetailPos;
using Presentation.Adapters;
using Presentation.Dialogs;
using Presentation.Models;
using Presentation.Utils;
using static Presentation.Utils.Utils;
using ZXing.Mobile;
using Application = Android.App.Application;
using MobileBarcodeScanner = ZXing.Mobile.MobileBarcodeScanner;

namespace Presentation.Activities.RetailPosReturn
{
    public class RetailPosReturnFragment : PosFragment, SwipeRefreshLayout.IOnRefreshListener, IRefreshListener
    {
        /// <summary>
        /// Receipt number taken from the TransactionId argument and used to fetch the original
        /// transaction.
        /// </summary>
        private string transactionReceiptNumber;
        /// <summary>
        /// Original transaction being returned; it stays null until LoadTransaction succeeds, which
        /// also keeps OnResume from fetching it again.
        /// </summary>
        private RetailTransaction receiptTransaction;
        private TransactionModel transactionModel;
        private RetailItemModel retailItemModel;
        private SwipeRefreshLayout swipeRefreshLayout;
        private RecyclerView recyclerView;
        private RetailPosReturnAdapter adapter;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            HasOptionsMenu = true;
            HasBarcodeScanner = true;
            transactionModel = new TransactionModel(Activity, this);
            retailItemModel = new RetailItemModel(Activity);
            View view = ViewUtils.Inflate(inflater, Resource.Layout.fragment_retail_pos_return, null);
            // The totals child fragment is only added on first creation, since a restored child
            // fragment manager already holds it.
            if (savedInstanceState == null)
            {
                FragmentTransaction transaction = ChildFragmentManager.BeginTransaction();
                transaction.Replace(Resource.Id.retailPosReturnTotalsFragment, PosTotalFragment.NewInstance());
                transaction.Commit();
            }

            if (Arguments.ContainsKey("TransactionId"))
            {
                transactionReceiptNumber = Arguments.GetString("TransactionId");
            }

            // Line taps from the adapter are routed to ReturnItemClicked.
            adapter = new RetailPosReturnAdapter(Activity, ReturnItemClicked);
            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.pos_return_swipe_container);
            swipeRefreshLayout.SetColorSchemeResources(Resource.Color.primary);
            swipeRefreshLayout.SetOnRefreshListener(this);

            recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerRetailPosReturn);
            recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            recyclerView.AddItemDecoration(new Adapters.DefaultItemDecoration(Resources.GetDimensionPixelSize(Resource.Dimension.cardview_bottom_margin)));
            recyclerView.HasFixedSize = true;
            recyclerView.SetAdapter(adapter);
            return view;
        }

        async void ReturnItemClicked(SaleLine saleLine, ItemClickType clickType)
        {
            // Finds the non-voided refund line for this receipt line by item, variant and unit of
            // measure, and by an OriginalTransactionLineNo equal to the receipt line's LineNumber.
            // Two receipt lines of the same item therefore stay on separate refund lines.
            var transactionSaleLine = AppData.Transaction.SaleLines.FirstOrDefault(x =>
            {
                return !x.Voided && x.Item?.Id == saleLine?.Item?.Id &&
                       x.Item?.SelectedVariant?.Id ==
                       saleLine?.Item
                       ?.SelectedVariant?.Id &&
                       x.Item?.UnitOfMeasure?.Id ==
                       saleLine?.Item
                       ?.UnitOfMeasure?.Id &&
                       x.OriginalTransactionLineNo == saleLine.LineNumber;
            });

            if (clickType == ItemClickType.IncreaseQuantity) // Plus in return
            {
                // Lines with nothing left to return ignore the plus tap.
                if (saleLine.ReturnQuantity > 0)
                {
                    if (transactionSaleLine == null)
                    {
                        // With no refund line yet, a new one is added at -1 when two or more may
                        // be returned. Otherwise the whole ReturnQuantity is added negated, which
                        // for a ReturnQuantity of 1 is also -1.
                        if (saleLine.ReturnQuantity - 1 >= 1)
                        {
                            transactionModel.AddItemToRetailTransaction(
                                new LSRetail.Omni.Domain.DataModel.Pos.Items.RetailItem(saleLine.Item.Id),
                                saleLine.Item.SelectedVariant,
                                -1,
                                saleLine.LineNumber,
                                saleLine);
                        }
                        else
                        {
                            transactionModel.AddItemToRetailTransaction(
                                new LSRetail.Omni.Domain.DataModel.Pos.Items.RetailItem(saleLine.Item.Id),
                                saleLine.Item.SelectedVariant,
                                -saleLine.ReturnQuantity, // Just add the single quantity
                                saleLine.LineNumber,
                                saleLine);
                        }
                    }
                    else if (System.Math.Abs(transactionSaleLine.Quantity) < saleLine.ReturnQuantity)
                    {
                        // The refund line is below the returnable amount (for example -2 against a
                        // ReturnQuantity of 3), so it is grown, with ReturnQuantity passed along.
                        transactionModel.IncreaseSaleLineQty(transactionSaleLine, saleLine.ReturnQuantity);
                    }
                    else
                    {
                        // The refund line's absolute quantity has reached ReturnQuantity (for
                        // example -3 against 3), so the user is told the full amount is already
                        // returned.
                        AsyncDialog dialog = new AsyncDialog(Activity);
                        dialog.SetMessage(Resource.String.returned_full_amount);
                        dialog.SetPositiveButton(Resource.String.ok);
                        await dialog.Show();
                    }
                }
            }
            else if (clickType == ItemClickType.DecreaseQuantity) // Minus in return
            {
                // Minus only acts when a refund line exists and its quantity is not zero.
                if (transactionSaleLine != null && System.Math.Abs(transactionSaleLine.Quantity) > 0)
                {
                    transactionModel.DecreaseSaleLineQty(transactionSaleLine);
                }
            }
            // Redraws the list after every tap, including taps that changed nothing.
            adapter.NotifyDataSetChanged();
        }

        public override void OnResume()
        {
            base.OnResume();
            // Fetches only while no receipt is held, so coming back to the screen keeps the loaded
            // receipt and the refund lines built from it.
            if (receiptTransaction == null)
            {
                LoadTransaction();
            }
        }

        public override void OnPause()
        {
            base.OnPause();
        }

        async void LoadTransaction()
        {
            PosProgressDialog progressDialog = new PosProgressDialog(Activity);
            progressDialog.SetMessage(GetString(Resource.String.fetching_receipt_returnning));
            progressDialog.Show();
            receiptTransaction = await transactionModel.GetTransactionByReceiptNumber(transactionReceiptNumber);
            progressDialog.Dismiss();

            // A missing receipt, or one where no line has a positive ReturnQuantity, ends the
            // screen after the message is dismissed.
            if (receiptTransaction == null || !receiptTransaction.SaleLines.Any(x => x.ReturnQuantity > 0))
            {
                AsyncDialog dialog = new AsyncDialog(Activity);
                dialog.SetMessage(Resource.String.transaction_return_done_message);
                dialog.SetPositiveButton(Resource.String.ok);
                await dialog.Show();
                Activity.Finish();
                return;
            }

            // Recorded before CreateRetailTransaction, so the refund is recalculated only when a
            // transaction already existed before that call.
            bool needsToCalculate = AppData.Transaction != null;
            await transactionModel.CreateRetailTransaction(receiptTransaction);
            if (needsToCalculate)
            {
                progressDialog = new PosProgressDialog(Activity);
                progressDialog.SetMessage(GetString(Resource.String.log_saleline_calculated));
                progressDialog.Show();
                await transactionModel.CalculateRefundTransaction();
                progressDialog.Dismiss();
            }
            // The adapter gets the receipt only after the refund transaction is set up, because
            // line taps look up their lines in AppData.Transaction.
            adapter.SetTransaction(receiptTransaction);
        }

        /// <summary>
        /// Drives the swipe-refresh spinner for IRefreshListener.
        /// </summary>
        public void ShowIndicator(bool show)
        {
            swipeRefreshLayout.Refreshing = show;
        }

        /// <summary>
        /// Pull to refresh recalculates the refund transaction and redraws the list.
        /// </summary>
        public async void OnRefresh()
        {
            await transactionModel.CalculateRefundTransaction();
            adapter.NotifyDataSetChanged();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.scan, menu);
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menu_scan)
            {
                ScanBarcode();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        protected override async void BarcodeScanned(string code, LSPay.Domain.ExternalAccessoryManagement.BarcodeType type)
        {
            if (!string.IsNullOrEmpty(code))
            {
                // A barcode that finds no item, or resolves to an unknown item, is ignored without
                // a message.
                var barcode = await retailItemModel.GetRetailItemByBarcode(code, true);

                if (barcode == null || barcode.RetailItem is LSRetail.Omni.Domain.DataModel.Pos.Items.SpecialCase.UnknownRetailItem)
                {
                    return;
                }

                // A receipt line matches on item Id and, only where the barcode specifies them, on
                // variant FrameworkCode and unit of measure Id.
                var result = receiptTransaction.SaleLines.FirstOrDefault(x =>
                {
                    return x.Item.Id == barcode.RetailItem.Id &&
                    (barcode.RetailItem.SelectedVariant == null || barcode.RetailItem.SelectedVariant.FrameworkCode ==
                    x.Item.SelectedVariant.FrameworkCode) &&
                   (barcode.RetailItem.UnitOfMeasure == null || barcode.RetailItem.UnitOfMeasure.Id ==
                   x.Item.UnitOfMeasure.Id);
                });
                // Items not on the receipt at all get a not-found message.
                if (result == null)
                {
                    var dialog = new AsyncDialog(Activity);
                    dialog.SetMessage(Resource.String.item_not_found_in_transaction);
                    dialog.SetPositiveButton(Resource.String.ok);
                    await dialog.Show();
                    return;
                }

                foreach (var loySaleLine in receiptTransaction.SaleLines)
                {
                    if (loySaleLine.Item.Id == barcode.RetailItem.Id &&
                        (barcode.RetailItem.SelectedVariant == null || barcode.RetailItem.SelectedVariant.FrameworkCode ==
                        loySaleLine.Item.SelectedVariant.FrameworkCode) &&
                       (barcode.RetailItem.UnitOfMeasure == null || barcode.RetailItem.UnitOfMeasure.Id ==
                       loySaleLine.Item.UnitOfMeasure.Id))
                    {
                        var transactionSaleLine = AppData.Transaction.SaleLines.FirstOrDefault(x =>
                        {
                            return !x.Voided && x.Item?.Id == loySaleLine?.Item?.Id &&
                                   x.Item?.SelectedVariant?.Id ==
                                   loySaleLine.Item
                                   ?.SelectedVariant?.Id &&
                                   x.Item?.UnitOfMeasure?.Id ==
                                   loySaleLine.Item
                                   ?.UnitOfMeasure?.Id && 
                                   x.OriginalTransactionLineNo == loySaleLine.LineNumber;
                        });

                        if (transactionSaleLine != null && System.Math.Abs(transactionSaleLine.Quantity) < loySaleLine.ReturnQuantity)
                        {
                            ReturnItemClicked(loySaleLine, ItemClickType.IncreaseQuantity);
                            return;
                        }
                        else if (transactionSaleLine == null || (System.Math.Abs(transactionSaleLine.Quantity) != loySaleLine.ReturnQuantity))
                        {
                            // A refund line whose absolute quantity is above ReturnQuantity also
                            // reaches this branch, and ReturnItemClicked then shows the
                            // full-amount message.
                            ReturnItemClicked(loySaleLine, ItemClickType.IncreaseQuantity);
                            return;
                        }
                    }
                }
                return;
            }
        }

        /// <summary>
        /// Camera scan limited to the supported formats. A non-empty result goes to the base
        /// HandleBarcodeScanned with its format converted to the app's barcode type; a cancelled or
        /// empty scan does nothing.
        /// </summary>
        async void ScanBarcode()
        {
            MobileBarcodeScanningOptions options = new MobileBarcodeScanningOptions();
            options.PossibleFormats = CameraBarcodeScannerUtils.GetSupportedBarcodeFormats();

            MobileBarcodeScanner.Initialize(Activity.Application);
            var scanner = new MobileBarcodeScanner();
            var result = await scanner.Scan(options);
            if (result != null && !string.IsNullOrEmpty(result.Text))
            {
                HandleBarcodeScanned(result.Text, CameraBarcodeScannerUtils.BarcodeFormatToBarcodeType(result.BarcodeFormat));
            }
        }
    }
}
