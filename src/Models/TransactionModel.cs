/*
 * Drives the sale in progress held in AppData.Transaction: starting or resuming it, editing lines,
 * discounts, contacts and tenders, pricing it with the back office, and posting, voiding,
 * suspending and recalling it. Local edits mostly go through ChangeTransaction, which applies the
 * change, marks the sale dirty, saves a local copy and broadcasts TransactionUpdated. A remote
 * calculation replaces the sale with the back office's result and clears the dirty flag. With no
 * connection, or on an ErrorConnectionFailed error, calculation falls back to local pricing, and
 * posting (when allowed) stores the sale as an offline transaction that
 * PostOfflineTransactionsRemotely sends later. Posted and offline-saved sales are also written to
 * the local journal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using LSRetail.Omni.Domain.DataModel.Base;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members;
using LSRetail.Omni.Domain.DataModel.Pos.Currencies;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using LSRetail.Omni.Domain.DataModel.Pos.Payments;
using LSRetail.Omni.Domain.DataModel.Pos.Replication;
using LSRetail.Omni.Domain.DataModel.Pos.TenderTypes;
using LSRetail.Omni.Domain.DataModel.Pos.TenderTypes.SpecialCase;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions.Discounts;
using LSRetail.Omni.Domain.Services.Pos.Items;
using LSRetail.Omni.Domain.Services.Pos.Transactions;
using LSRetail.Omni.GUIExtensions.Android.Dialog;
using Presentation.Activities.SelectVariant;
using Presentation.Dialogs;
using Presentation.Utils;
using static Presentation.Utils.Utils;
using LocalItemRepository = LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Items.ItemRepository;
using LocalTransactionRepository = LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Transactions.TransactionRepository;
using RemoteTransactionRepository = LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.Transactions.TransactionRepository;

namespace Presentation.Models
{
    public class TransactionModel : BaseModel
    {
        /// <summary>
        /// These fields stay null until the matching property below creates them; code uses the
        /// properties, not the fields.
        /// </summary>
        private LocalTransactionRepository localRepository;
        private RemoteTransactionRepository remoteRepository;
        private TransactionService transactionService;
        private ItemService itemService;
        private LocalItemRepository itemRepository;

        public TransactionModel(Context context, IRefreshListener refreshListener = null) : base(context, refreshListener)
        {
        }

        #region Repositories

        private LocalTransactionRepository LocalRepository
        {
            // Created on first access and reused for the lifetime of this model.
            get { return localRepository ?? (localRepository = new LocalTransactionRepository()); }
        }

        private RemoteTransactionRepository RemoteRepository
        {
            get { return remoteRepository ?? (remoteRepository = new RemoteTransactionRepository()); }
        }

        private TransactionService TransactionService
        {
            // Built over the same local repository instance the model uses for its own reads and
            // writes.
            get { return transactionService ?? (transactionService = new TransactionService(LocalRepository)); }
        }

        private ItemService ItemService
        {
            get { return itemService ?? (itemService = new ItemService()); }
        }

        private LocalItemRepository ItemRepository
        {
            get { return itemRepository ?? (itemRepository = new LocalItemRepository()); }
        }

        private Terminal Terminal
        {
            // Not cached here: each access asks AppData again, and the result may be null, which
            // callers check.
            get { return AppData.TerminalGetCurrent(Context); }
        }

        #endregion

        #region Create

        /// <summary>
        /// Does nothing when a sale is already in progress. With a receipt transaction, starts a
        /// refund sale that records that receipt's number and carries over its customer and loyalty
        /// contact but none of its lines; without one, resumes an unfinished sale or starts a new
        /// one. The result is whether a sale is in progress afterwards, so it is also true when an
        /// existing sale was left untouched.
        /// </summary>
        public Task<bool> CreateRetailTransaction(RetailTransaction receiptTransaction = null)
        {
            try
            {
                if (AppData.Transaction == null)
                {
                    if (receiptTransaction != null)
                    {
                        // The refund sale needs a terminal; without one nothing is created and
                        // false is returned.
                        if (Terminal == null)
                        {
                            return Task.FromResult(false);
                        }
                        AppData.Transaction = new RetailTransaction { Terminal = Terminal, RefundedReceiptNo = receiptTransaction.ReceiptNumber, Customer = receiptTransaction.Customer, LoyaltyContact = receiptTransaction.LoyaltyContact };
                        SendBroadcast(BroadcastUtils.TransactionUpdated);
                    }
                    else
                    {
                        EnsureTransaction();
                    }
                }
            }
            catch (Exception ex)
            {
                // After an exception the result still reflects AppData.Transaction, which may
                // already have been set.
                HandleUIException(ex);
            }
            return Task.FromResult(AppData.Transaction != null);
        }

        // The sale in progress: the one left unfinished on this terminal, or a new one.
        private RetailTransaction EnsureTransaction()
        {
            // Returns the existing sale without broadcasting; only a newly created or resumed sale
            // triggers TransactionUpdated below.
            if (AppData.Transaction != null)
            {
                return AppData.Transaction;
            }
            var terminal = Terminal;
            if (terminal == null)
            {
                return null;
            }

            RetailTransaction transaction = null;
            try
            {
                // A saved unfinished sale for this terminal is resumed; a read failure is only
                // logged and a new sale starts instead.
                transaction = LocalRepository.UnfinishedTransactionGet(terminal.Id);
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
            if (transaction == null)
            {
                transaction = new RetailTransaction();
            }
            // Set on resumed sales too, so the sale always carries the current Terminal object.
            transaction.Terminal = terminal;
            AppData.Transaction = transaction;
            SendBroadcast(BroadcastUtils.TransactionUpdated);
            return transaction;
        }

        #endregion

        #region Sale lines

        public void AddItemToRetailTransaction(RetailItem item, decimal qty)
        {
            // Uses the item's own SelectedVariant, if any, as the variant.
            AddItemToRetailTransaction(item, null, qty);
        }

        /// <summary>
        /// Adds a sale line for the item and returns quietly when the item is null or no sale can
        /// be started. With originalSaleLine, the line returns a line from an earlier receipt and
        /// copies its price, tax percent and a share of its discount. Items that have variants but
        /// none chosen are not added here; the variant picker opens instead.
        /// </summary>
        public void AddItemToRetailTransaction(RetailItem item, VariantRegistration variant, decimal qty, int originalLineNumber = 0, SaleLine originalSaleLine = null)
        {
            try
            {
                if (item == null)
                {
                    return;
                }
                var transaction = EnsureTransaction();
                if (transaction == null)
                {
                    return;
                }

                // An explicit variant wins over one already chosen on the item.
                variant = variant ?? item.SelectedVariant;
                // For a returned line the unit of the original line takes precedence, so the
                // return uses the unit it was sold in.
                var unitOfMeasure = originalSaleLine?.Item?.UnitOfMeasure ?? item.UnitOfMeasure;
                if (string.IsNullOrEmpty(item.Description))
                {
                    // An item without a description is reloaded from the local store in the chosen
                    // unit; the reloaded object replaces the one passed in.
                    item = ItemService.GetRetailItemById(ItemRepository, item.Id, unitOfMeasure?.Id ?? string.Empty);
                }
                if (unitOfMeasure != null)
                {
                    // Reapplied after the reload so the chosen unit is not lost.
                    item.UnitOfMeasure = unitOfMeasure;
                }

                // Returned lines skip the picker because the original line already fixed the
                // variant.
                if (variant == null && originalSaleLine == null && ItemService.GetVariantsByItemId(ItemRepository, item.Id)?.Count > 0)
                {
                    var intent = new Intent();
                    intent.SetClass(Context, typeof(SelectVariantActivity));
                    intent.PutExtra(BundleUtils.RetailItemId, item.Id);
                    // The quantity is cast to int, which truncates, so 1.5 reaches the picker as
                    // 1.
                    intent.PutExtra(BundleUtils.RetailItemQty, (int)qty);
                    // Android requires the NewTask flag when an activity is started from a context
                    // that is not itself an activity.
                    if (!(Context is Android.App.Activity))
                    {
                        intent.AddFlags(ActivityFlags.NewTask);
                    }
                    Context.StartActivity(intent);
                    // No line is added on this path; the method stops after opening the picker.
                    return;
                }
                item.SelectedVariant = variant;

                // A quantity of 0 is taken as 1.
                var line = transaction.AddSaleLine(item, qty == 0 ? 1 : qty);
                if (originalSaleLine != null)
                {
                    line.OriginalTransactionLineNo = originalLineNumber;
                    line.Price = originalSaleLine.Price;
                    line.PriceOverridden = true;
                    line.TaxPercent = originalSaleLine.TaxPercent;
                    // The quantity check avoids dividing by zero.
                    if (originalSaleLine.Quantity != 0 && originalSaleLine.DiscountAmount != 0)
                    {
                        // The original discount is spread per unit and scaled to the new quantity,
                        // rounded to 2 decimals: a 3.00 discount on 3 units gives 1.00 per unit,
                        // so returning 2 units carries a 2.00 amount discount. Math.Abs makes this
                        // independent of the sign of either quantity.
                        var perUnit = originalSaleLine.DiscountAmount / Math.Abs(originalSaleLine.Quantity);
                        line.LineDiscount = new Discount { EntryType = DiscountEntryType.Amount, Amount = new Money(Math.Round(perUnit * Math.Abs(line.Quantity), 2), transaction.Currency) };
                    }
                }
                else if (originalLineNumber != 0)
                {
                    // Without the original line only its line number is recorded.
                    line.OriginalTransactionLineNo = originalLineNumber;
                }
                // This path does not go through ChangeTransaction, so it repeats its dirty, save
                // and broadcast steps itself and also sends RetailItemAddedToTransaction.
                transaction.Calculate(false);
                transaction.IsDirty = true;

                SaveLocalCopy();
                SendBroadcast(BroadcastUtils.RetailItemAddedToTransaction);
                SendBroadcast(BroadcastUtils.TransactionUpdated);
            }
            catch (Exception ex)
            {
                HandleUIException(ex);
            }
        }

        public void IncreaseSaleLineQty(SaleLine line, decimal maxQuantity = decimal.MaxValue)
        {
            // Quantities are passed as absolute values: for a line of -2, Math.Abs gives 2 and 3
            // is passed on.
            ChangeTransaction(transaction =>
            {
                // A voided line is restored at quantity 1 instead of being incremented.
                if (line.Voided)
                {
                    line.Voided = false;
                    transaction.SetSaleLineQuantity(line, 1);
                    return;
                }
                var quantity = Math.Abs(line.Quantity) + 1;
                // Above maxQuantity nothing changes, but ChangeTransaction still marks the sale
                // dirty, saves and broadcasts.
                if (quantity <= maxQuantity)
                {
                    transaction.SetSaleLineQuantity(line, quantity);
                }
            });
        }

        public void DecreaseSaleLineQty(SaleLine line)
        {
            ChangeTransaction(transaction =>
            {
                // A quantity of 1 is never lowered to 0: a normal line stays at 1, while a return
                // line at 1 is voided instead.
                if (Math.Abs(line.Quantity) > 1)
                {
                    transaction.SetSaleLineQuantity(line, Math.Abs(line.Quantity) - 1);
                }
                else if (line.IsReturnLine)
                {
                    transaction.VoidSaleLine(line.LineNumber);
                }
            });
        }

        public void OverrideSaleLineQty(SaleLine line, decimal qty)
        {
            ChangeTransaction(transaction => transaction.SetSaleLineQuantity(line, qty));
        }

        public void OverrideSaleLinePrice(SaleLine line, decimal price)
        {
            ChangeTransaction(transaction => transaction.OverrideSaleLinePrice(line, price));
        }

        public void LineDiscountAmount(SaleLine line, decimal amount)
        {
            ChangeTransaction(transaction => transaction.SetLineDiscountAmount(line, amount));
        }

        public void LineDiscountPercentage(SaleLine line, decimal percent)
        {
            ChangeTransaction(transaction => transaction.SetLineDiscountPercent(line, percent));
        }

        public void VoidSaleLine(SaleLine line)
        {
            ChangeTransaction(transaction =>
            {
                // Toggles, so calling it on a voided line restores it.
                line.Voided = !line.Voided;
                transaction.Calculate(false);
            });
        }

        public void SetTransactionManualDiscountPercent(decimal percent)
        {
            ChangeTransaction(transaction => transaction.SetManualDiscountPercent(percent));
        }

        public void SetTransactionTotalDiscountAmount(decimal amount)
        {
            ChangeTransaction(transaction => transaction.SetManualDiscountAmount(amount));
        }

        public void ReturnNextSaleLine()
        {
            var transaction = EnsureTransaction();
            if (transaction != null)
            {
                // Only the flag flips; the sale is not marked dirty or saved here.
                transaction.ReturnNextSaleLine = !transaction.ReturnNextSaleLine;
                SendBroadcast(BroadcastUtils.TransactionUpdated);
            }
        }

        // A change made directly on the sale's objects (a line's unit or variant, a member's coupon picked).
        public void TransactionChanged(bool recalculatePrices)
        {
            ChangeTransaction(transaction => transaction.Calculate(recalculatePrices));
        }

        public void AddLoyaltyContactToTransaction(MemberContact contact)
        {
            // Unlike removal below, adding a contact does not call Calculate.
            ChangeTransaction(transaction => transaction.LoyaltyContact = contact);
        }

        public void RemoveLoyaltyContactFromTransaction()
        {
            ChangeTransaction(transaction =>
            {
                transaction.LoyaltyContact = null;
                transaction.Calculate(false);
            });
        }

        public void AddCustomerToTransaction(Customer customer)
        {
            ChangeTransaction(transaction => transaction.Customer = customer);
        }

        public void RemoveCustomerFromTransaction()
        {
            ChangeTransaction(transaction => transaction.Customer = null);
        }

        // A local change: the totals are approximate until the back office calculates the sale again.
        private void ChangeTransaction(Action<RetailTransaction> change)
        {
            // Order matters: the change runs first, then the sale is marked dirty, saved and
            // announced, so the local copy and listeners see the changed state.
            try
            {
                var transaction = EnsureTransaction();
                if (transaction == null)
                {
                    return;
                }
                change(transaction);
                transaction.IsDirty = true;
                // SaveLocalCopy is async void, so the broadcast can go out before the save
                // finishes; save errors are only logged.
                SaveLocalCopy();
                SendBroadcast(BroadcastUtils.TransactionUpdated);
            }
            catch (Exception ex)
            {
                // If the change throws, the save and broadcast are skipped and the error goes to
                // the UI handler.
                HandleUIException(ex);
            }
        }

        #endregion

        #region Calculation

        /// <summary>
        /// For callers that cannot await; the outcome is not returned.
        /// </summary>
        public async void CalculateRetailTransactionRemotely(bool showErrors)
        {
            await CalculateAsync(showErrors);
        }

        public Task<bool> CalculateRetailTransactionRemotelyAsync()
        {
            return CalculateAsync(true);
        }

        /// <summary>
        /// Refund sales go through the same calculation as other sales.
        /// </summary>
        public Task<bool> CalculateRefundTransaction()
        {
            return CalculateAsync(true);
        }

        private async Task<bool> CalculateAsync(bool showErrors)
        {
            // Captured before the await so the result can be matched against the sale that was
            // sent.
            var transaction = AppData.Transaction;
            if (transaction == null)
            {
                return false;
            }

            ShowIndicator(true);
            try
            {
                // With no connection the sale is priced locally and the call still reports
                // success.
                if (!AppData.NetworkManagerGetCurrent(Context).IsConnected)
                {
                    return CalculateLocally(transaction);
                }
                var calculated = await RemoteRepository.CalculateAsync(transaction);
                // If the sale in progress was replaced while the call ran (for example voided,
                // recalled or closed), the result is dropped and true is still returned.
                if (AppData.Transaction == transaction)
                {
                    // The returned sale gets the local terminal back and is marked clean, since
                    // the back office has just calculated it.
                    calculated.Terminal = transaction.Terminal;
                    calculated.IsDirty = false;
                    AppData.Transaction = calculated;
                    SaveLocalCopy();
                    SendBroadcast(BroadcastUtils.TransactionUpdated);
                }
                return true;
            }
            catch (Exception ex)
            {
                // A connection failure is recorded with the network manager as a server-connection
                // loss and the sale is then priced locally, so this path also returns true.
                if (GetInnerException(ex) is LSOmniException omniException && omniException.StatusCode == StatusCode.ErrorConnectionFailed)
                {
                    AppData.NetworkManagerGetCurrent(Context).SetConnectionStatus(false, NetworkChangeSource.ServerConnection);
                    return CalculateLocally(transaction);
                }
                await HandleUIExceptionAsync(ex, showErrors);
                return false;
            }
            finally
            {
                // Hidden on every path, including the offline and error returns.
                ShowIndicator(false);
            }
        }

        // Offline the sale is priced locally; its totals stay approximate until the back office calculates it.
        private bool CalculateLocally(RetailTransaction transaction)
        {
            // The dirty flag is left unchanged, so a dirty sale still counts as needing a
            // back-office calculation.
            transaction.Calculate(false);
            SendBroadcast(BroadcastUtils.TransactionUpdated);
            return true;
        }

        #endregion

        #region Local copy

        /// <summary>
        /// Failures are only logged, never shown to the user.
        /// </summary>
        public async Task SaveLocalRetailTransaction()
        {
            var transaction = AppData.Transaction;
            if (transaction == null)
            {
                return;
            }
            try
            {
                await TransactionService.SaveUnfinishedTransactionAsync(transaction);
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
        }

        public async Task DeleteLocalRetailTransaction()
        {
            var transaction = AppData.Transaction;
            if (transaction == null)
            {
                return;
            }
            try
            {
                await TransactionService.DeleteUnfinishedTransactionAsync(transaction.Id);
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
        }

        /// <summary>
        /// Lets synchronous callers start the save without awaiting it.
        /// </summary>
        private async void SaveLocalCopy()
        {
            await SaveLocalRetailTransaction();
        }

        // The sale is done with: no local copy, no sale in progress.
        private async Task CloseTransaction()
        {
            // Must run before AppData.Transaction is cleared, because the delete reads the sale's
            // id from AppData.Transaction.
            await DeleteLocalRetailTransaction();
            AppData.Transaction = null;
        }

        #endregion

        #region Return by receipt

        public async Task<RetailTransaction> GetTransactionByReceiptNumber(string receiptNo)
        {
            ShowIndicator(true);
            try
            {
                return await RemoteRepository.TransactionGetByReceiptNumberAsync(receiptNo);
            }
            catch (Exception ex)
            {
                // On failure the error is shown and null is returned.
                await HandleUIExceptionAsync(ex);
                return null;
            }
            finally
            {
                ShowIndicator(false);
            }
        }

        #endregion

        #region Suspend

        /// <summary>
        /// Asks for confirmation, then hands the sale to the back office. The local sale is closed
        /// only after the suspend succeeds, so a failed suspend leaves it in progress.
        /// </summary>
        public async Task<bool> SuspendTransactionRemotelyWithDialog()
        {
            var transaction = AppData.Transaction;
            if (transaction == null)
            {
                return false;
            }

            var dialog = new AsyncDialog(Context);
            dialog.SetMessage(Context.GetString(Resource.String.suspend) + "?");
            dialog.SetPositiveButton(Resource.String.Yes);
            dialog.SetNegativeButton(Resource.String.No);
            if (await dialog.Show() != AsyncDialog.PosDialogResult.Positive)
            {
                return false;
            }

            var progressDialog = new PosProgressDialog(Context);
            progressDialog.SetMessage(Context.GetString(Resource.String.suspend));
            progressDialog.Show();
            try
            {
                await RemoteRepository.SuspendAsync(transaction);
                await CloseTransaction();
                return true;
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
                return false;
            }
            finally
            {
                // Dismissed on success and failure alike.
                progressDialog.Dismiss();
            }
        }

        public async Task<List<SuspendedTransaction>> GetAllSuspendedTransactions(string storeId)
        {
            ShowIndicator(true);
            try
            {
                return await RemoteRepository.SuspendedTransactionsGetAsync(storeId);
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
                // null, not an empty list, marks a failed fetch.
                return null;
            }
            finally
            {
                ShowIndicator(false);
            }
        }

        /// <summary>
        /// Recalls a suspended sale by receipt number and makes it the sale in progress. A sale
        /// already in progress loses its local copy and is replaced without being voided or posted.
        /// Returns false when the back office finds nothing or the call fails.
        /// </summary>
        public async Task<bool> GetSavedRetailTransactionRemotely(string receiptNumber)
        {
            ShowIndicator(true);
            try
            {
                var transaction = await RemoteRepository.SuspendedTransactionRecallAsync(receiptNumber);
                if (transaction == null)
                {
                    return false;
                }
                if (AppData.Transaction != null)
                {
                    // Runs before AppData.Transaction is replaced, because the delete works on
                    // whatever sale AppData holds.
                    await DeleteLocalRetailTransaction();
                }
                transaction.Terminal = Terminal;
                AppData.Transaction = transaction;
                // Saved at once so the recalled sale also exists as the local unfinished copy.
                await SaveLocalRetailTransaction();
                SendBroadcast(BroadcastUtils.TransactionUpdated);
                return true;
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
                return false;
            }
            finally
            {
                ShowIndicator(false);
            }
        }

        #endregion

        #region Void

        /// <summary>
        /// With no sale in progress there is nothing to void and true is returned. A sale with no
        /// lines and no tenders is closed without contacting the back office; otherwise the voided
        /// sale must be posted first.
        /// </summary>
        public async Task<bool> VoidTransaction()
        {
            var transaction = AppData.Transaction;
            if (transaction == null)
            {
                return true;
            }

            if (transaction.NumberOfSaleLines > 0 || transaction.TenderLines.Count > 0)
            {
                // Only lines still active are voided and remembered, so a failed post can undo
                // exactly those and leave lines voided earlier as they were.
                var voidedLines = transaction.SaleLines.Where(x => !x.Voided).ToList();
                voidedLines.ForEach(x => x.Voided = true);
                transaction.Voided = true;
                transaction.Calculate(false);
                // allowOffline is true, so when the back office cannot be reached the voided sale
                // is stored offline and still counts as posted.
                if (!await PostAsync(transaction, true))
                {
                    voidedLines.ForEach(x => x.Voided = false);
                    transaction.Voided = false;
                    transaction.Calculate(false);
                    return false;
                }
            }
            // Reached only when nothing needed posting or the post succeeded.
            await CloseTransaction();
            return true;
        }

        public async Task<bool> VoidTransactionWithConfirmation()
        {
            // && binds tighter than ||: no sale, or a sale with neither sale lines nor tender
            // lines, is closed at once without asking.
            if (AppData.Transaction == null || AppData.Transaction.NumberOfSaleLines == 0 && AppData.Transaction.TenderLines.Count == 0)
            {
                await CloseTransaction();
                return true;
            }

            var dialog = new AsyncDialog(Context);
            dialog.SetMessage(Context.GetString(Resource.String.void_all) + "?");
            dialog.SetPositiveButton(Resource.String.Yes);
            dialog.SetNegativeButton(Resource.String.No);
            if (await dialog.Show() != AsyncDialog.PosDialogResult.Positive)
            {
                return false;
            }
            return await VoidTransaction();
        }

        #endregion

        #region Tenders

        public Task<TenderType> GetTenderTypeByNameAsync(TenderTypeName name, string storeId)
        {
            // Goes through the enum's string form, so it resolves the same way as GetTenderType;
            // the lookup is synchronous.
            return Task.FromResult(GetTenderType(name.ToString(), storeId));
        }

        // The store's tender type of that kind (Cash, Card) or, for other kinds (Currency, Points), by its name.
        private TenderType GetTenderType(string name, string storeId)
        {
            TenderType tenderType;
            // A name that parses as a TenderTypeName uses the store lookup by type. Any other name
            // matches the first tender type whose name contains it, ignoring case, so "points"
            // would also match a type named "Loyalty Points".
            if (Enum.TryParse(name, out TenderTypeName tenderTypeName))
            {
                tenderType = LocalRepository.TenderTypeGetByName(tenderTypeName, storeId);
            }
            else
            {
                tenderType = LocalRepository.TenderTypesGet(storeId).FirstOrDefault(x => x.Name != null && x.Name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0);
            }
            // A miss gives an UnknownTenderType, which AddTender replaces with the store's cash
            // tender.
            return tenderType ?? new UnknownTenderType();
        }

        public bool AddCashTender(RetailTransaction transaction, Money amount)
        {
            return AddTender(transaction, GetTenderType(TenderTypeName.Cash.ToString(), transaction.Terminal?.Store?.Id), amount.Value);
        }

        public bool AddCurrencyTender(RetailTransaction transaction, decimal amount, Currency currency, CurrencyExchRate rate)
        {
            // Converts the amount into the store currency with the rate's factor, rounded to 2
            // decimals away from zero: 10.00 at factor 1.2345 gives 12.345, which becomes 12.35. A
            // null rate counts as factor 1.
            var storeAmount = Math.Round(amount * (rate?.CurrencyFactor ?? 1m), 2, MidpointRounding.AwayFromZero);
            return AddTender(transaction, GetTenderType("Currency", transaction.Terminal?.Store?.Id), storeAmount);
        }

        public bool AddPointTender(RetailTransaction transaction, Money amountInPoints, CurrencyExchRate rate)
        {
            // The balance is compared with the points amount before conversion; a contact without
            // an account is refused the same way.
            if (transaction.LoyaltyContact?.Account == null || transaction.LoyaltyContact.Account.PointBalance < amountInPoints.Value)
            {
                ShowDialog(Resource.String.contact_has_no_points);
                return false;
            }
            // Points become a store-currency amount the same way: 150 points at factor 0.01 give
            // 1.50.
            var storeAmount = Math.Round(amountInPoints.Value * (rate?.CurrencyFactor ?? 1m), 2, MidpointRounding.AwayFromZero);
            return AddTender(transaction, GetTenderType("Points", transaction.Terminal?.Store?.Id), storeAmount);
        }

        private bool AddTender(RetailTransaction transaction, TenderType tenderType, decimal amount)
        {
            try
            {
                // A tender type not found in the store falls back to the store's cash tender.
                if (tenderType is UnknownTenderType)
                {
                    tenderType = GetTenderType(TenderTypeName.Cash.ToString(), transaction.Terminal?.Store?.Id);
                }
                // If ValidateTender throws, the error is shown, no line is added and false is
                // returned.
                transaction.ValidateTender(tenderType, amount);
                transaction.AddTenderLine(NewPayment(transaction, tenderType, amount));

                // A rest below the tender's round-off (cash rounding) is booked as a rounding line.
                var rest = transaction.BalanceAmount.Value;
                // Example: with RoundOff 0.05 and a rest of 0.02 after the payment, a Rounding
                // line of -0.02 is added. A rest of 0, or one at least as large as RoundOff, is
                // left as the balance.
                if (rest != 0 && Math.Abs(rest) < tenderType.RoundOff)
                {
                    TransactionService.AddIncomeExpenseToRetailTransaction(transaction, "Rounding", -rest, string.Empty);
                }
                SendBroadcast(BroadcastUtils.TransactionUpdated);
                return true;
            }
            catch (Exception ex)
            {
                HandleUIException(ex);
                return false;
            }
        }

        private Payment NewPayment(RetailTransaction transaction, TenderType tenderType, decimal amount)
        {
            // A negative amount makes the payment a refund, and every payment built here is marked
            // approved at once.
            return new Payment
            {
                Amount = new Money(amount, transaction.Currency),
                TenderType = tenderType,
                StoreId = transaction.Terminal?.Store?.Id,
                TerminalId = transaction.Terminal?.Id,
                StaffId = transaction.Terminal?.Staff?.Id,
                TransactionId = transaction.Id,
                TransactionType = amount < 0 ? PaymentTransactionType.Refund : PaymentTransactionType.Payment,
                AuthorizationStatus = AuthorizationStatus.Approved
            };
        }

        /// <summary>
        /// Only checks that a card tender of this amount would be accepted; nothing is added to the
        /// sale.
        /// </summary>
        public Task<bool> ValidateCardTenderCanBeAddedToTransaction(Money amount)
        {
            try
            {
                var transaction = AppData.Transaction;
                transaction.ValidateTender(GetTenderType(TenderTypeName.Card.ToString(), transaction.Terminal?.Store?.Id), amount.Value);
                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                HandleUIException(ex);
                return Task.FromResult(false);
            }
        }

        // The change of an overtendered sale, paid back in cash.
        public Payment CashBack(RetailTransaction transaction)
        {
            // A negative balance means the customer paid too much: a balance of -3.50 produces a
            // cash line of -3.50, which NewPayment marks as a refund.
            var change = transaction.BalanceAmount.Value;
            if (change >= 0)
            {
                // No change due: a zero payment is returned but not added to the sale.
                return new Payment { Amount = new Money(0, transaction.Currency) };
            }
            var tenderType = GetTenderType(TenderTypeName.Cash.ToString(), transaction.Terminal?.Store?.Id);
            // The cash tender's ChangeTenderType, when set, pays out the change instead of cash
            // itself.
            var payment = NewPayment(transaction, tenderType.ChangeTenderType ?? tenderType, change);
            transaction.AddTenderLine(payment);
            SendBroadcast(BroadcastUtils.TransactionUpdated);
            return payment;
        }

        #endregion

        #region Posting

        public async Task<bool> PostRetailTransactionRemotelyAsync(bool refundMode, bool allowOffline)
        {
            var transaction = AppData.Transaction;
            if (transaction == null)
            {
                return false;
            }
            // Shown around PostAsync and dismissed whether posting succeeds, fails or throws.
            var progressDialog = new PosProgressDialog(Context);
            progressDialog.SetMessage(Context.GetString(Resource.String.Loading));
            progressDialog.Show();
            try
            {
                return await PostAsync(transaction, allowOffline);
            }
            finally
            {
                progressDialog.Dismiss();
            }
        }

        // Posts to the back office; offline (or when it cannot be reached) the sale is kept to be posted later.
        private async Task<bool> PostAsync(RetailTransaction transaction, bool allowOffline)
        {
            try
            {
                if (!AppData.NetworkManagerGetCurrent(Context).IsConnected)
                {
                    // Being offline is raised as a connection-failure exception, so it takes the
                    // same fallback as an unreachable back office.
                    throw new LSOmniException(StatusCode.ErrorConnectionFailed, "Offline");
                }
                var posted = await RemoteRepository.PostAsync(transaction);
                posted.Terminal = transaction.Terminal;
                // AppData is replaced only if the sale in progress is still the one that was
                // posted.
                if (AppData.Transaction == transaction)
                {
                    AppData.Transaction = posted;
                }
                SaveToJournal(posted);
                return true;
            }
            catch (Exception ex)
            {
                var e = GetInnerException(ex);
                // The fallback applies only when allowOffline is set and the failure is a
                // connection failure; any other error is shown and false is returned.
                if (allowOffline && e is LSOmniException omniException && omniException.StatusCode == StatusCode.ErrorConnectionFailed)
                {
                    try
                    {
                        // Set before saving so they are stored with the sale, and undone below if
                        // the save fails so the sale does not look offline-posted.
                        transaction.OfflinePosted = true;
                        transaction.EndDateTime = DateTime.Now;
                        // Saved off the UI thread and awaited, as the network post is.
                        await Task.Run(() => LocalRepository.OfflineTransactionSave(transaction, string.Empty));
                        // The offline sale stays as AppData.Transaction; EmailReceipt checks its
                        // OfflinePosted flag to attach the email to the offline record.
                        SaveToJournal(transaction);
                        return true;
                    }
                    catch (Exception saveException)
                    {
                        transaction.OfflinePosted = false;
                        transaction.EndDateTime = null;
                        // The save error replaces the connection error, so the failure shown is
                        // the one from the offline save.
                        ex = saveException;
                    }
                }
                await HandleUIExceptionAsync(ex);
                return false;
            }
        }

        private void SaveToJournal(RetailTransaction transaction)
        {
            try
            {
                // Journal failures are only logged, so a post that succeeded is never reported as
                // failed because of them.
                LocalRepository.JournalTransactionSave(transaction);
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
        }

        public async Task EmailReceipt(string email)
        {
            var transaction = AppData.Transaction;
            if (transaction == null)
            {
                return;
            }
            try
            {
                // For an offline sale the address is stored with the offline record, and
                // PostOfflineTransactionRemotely emails the receipt after posting. An empty email
                // falls back to the loyalty contact's, then the customer's address.
                if (transaction.OfflinePosted)
                {
                    // Only when the offline record still exists; it is saved again with the
                    // address.
                    if (LocalRepository.OfflineTransactionGetById(transaction.Id) != null)
                    {
                        LocalRepository.OfflineTransactionSave(transaction, string.IsNullOrEmpty(email) ? transaction.LoyaltyContact?.Email ?? transaction.Customer?.Email : email);
                    }
                }
                else if (transaction.LoyaltyContact?.Email != null || transaction.Customer?.Email != null || !string.IsNullOrEmpty(email))
                {
                    // Online, the receipt is emailed only when some address is known; the given
                    // email, which may be empty, is passed as is.
                    await RemoteRepository.EmailReceiptAsync(transaction.ReceiptNumber, email);
                }
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex, false);
            }
        }

        #endregion

        #region Offline transactions

        public Task<List<OffLineTransaction>> GetOffLineTransactions(bool onlyNotPosted)
        {
            try
            {
                // Read synchronously from the local store; on failure the error is shown and an
                // empty list returned.
                return Task.FromResult(LocalRepository.OfflineTransactionsGet(onlyNotPosted));
            }
            catch (Exception ex)
            {
                HandleUIException(ex);
                return Task.FromResult(new List<OffLineTransaction>());
            }
        }

        public async Task<bool> PostOfflineTransactionRemotely(string retailTransactionId, bool silent)
        {
            try
            {
                // A missing or already posted record returns true without calling the back office.
                var offline = LocalRepository.OfflineTransactionGetById(retailTransactionId);
                if (offline == null || offline.Posted)
                {
                    return true;
                }
                var posted = await RemoteRepository.PostAsync(offline.RetailTransaction);
                // Marked posted right after the back office accepts it and before the journal and
                // email steps, so a failing email makes this call return false without the sale
                // being posted again later.
                LocalRepository.OfflineTransactionSetPosted(retailTransactionId);
                SaveToJournal(posted);
                if (!string.IsNullOrEmpty(offline.Email))
                {
                    await RemoteRepository.EmailReceiptAsync(posted.ReceiptNumber, offline.Email);
                }
                return true;
            }
            catch (Exception ex)
            {
                // silent only changes how a failure is reported; false is returned either way.
                if (silent)
                {
                    LogError(ex);
                }
                else
                {
                    await HandleUIExceptionAsync(ex);
                }
                return false;
            }
        }

        public async Task PostOfflineTransactionsRemotely(bool silent)
        {
            // Without a connection nothing is attempted.
            if (!AppData.NetworkManagerGetCurrent(Context).IsConnected)
            {
                return;
            }
            foreach (var offline in (await GetOffLineTransactions(true)).ToList())
            {
                // Stops at the first failure, leaving the rest for a later run.
                if (!await PostOfflineTransactionRemotely(offline.RetailTransaction.Id, silent))
                {
                    return;
                }
            }
        }

        #endregion

        #region Journal

        public Task<List<RetailTransaction>> LoadTransactionsFromJournal()
        {
            try
            {
                // Read synchronously from the local journal; on failure the error is shown and an
                // empty list returned.
                return Task.FromResult(LocalRepository.JournalTransactionsGet());
            }
            catch (Exception ex)
            {
                HandleUIException(ex);
                return Task.FromResult(new List<RetailTransaction>());
            }
        }

        public Task<RetailTransaction> LoadTransactionFromJournal(string transactionId)
        {
            try
            {
                return Task.FromResult(LocalRepository.JournalTransactionGetById(transactionId));
            }
            catch (Exception ex)
            {
                HandleUIException(ex);
                // null after a shown error, which a caller cannot tell apart from a missing entry.
                return Task.FromResult<RetailTransaction>(null);
            }
        }

        #endregion

        #region Shift

        /// <summary>
        /// Fetches the X or Z report from the back office and prints it, asking to try again after
        /// each failed print until printing succeeds or the user declines.
        /// </summary>
        public async void PrintXZReport(string storeId, string terminalId, string staffId, bool isXReport)
        {
            var progressDialog = new PosProgressDialog(Context);
            progressDialog.SetMessage(Context.GetString(Resource.String.printing_receipt));
            progressDialog.Show();
            try
            {
                var report = await RemoteRepository.XZReportGetAsync(storeId, terminalId, staffId, isXReport);
                // Dismissed once the report is fetched, before printing; the catch dismisses it
                // when the fetch fails.
                progressDialog.Dismiss();
                while (!await new PrintModel(Context).PrintXZReport(report))
                {
                    var dialog = new AsyncDialog(Context);
                    dialog.SetMessage(Resource.String.print_failed_try_again);
                    dialog.SetPositiveButton(Resource.String.yes);
                    dialog.SetNegativeButton(Resource.String.no);
                    if (await dialog.Show() != AsyncDialog.PosDialogResult.Positive)
                        break;
                }
            }
            catch (Exception ex)
            {
                progressDialog.Dismiss();
                await HandleUIExceptionAsync(ex);
            }
        }

        /// <summary>
        /// The outcome is not returned; a failure is shown through the UI handler.
        /// </summary>
        public async void ShiftChange(string storeId, string terminalId, string staffId, decimal amount, bool isFloatEntry, TenderTypeName tenderType)
        {
            try
            {
                await RemoteRepository.ShiftChangeAsync(storeId, terminalId, staffId, amount, isFloatEntry, tenderType);
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
        }

        #endregion
    }
}
