/*
 * Wraps item lookups for the UI: each public method forwards to ItemService with one of the
 * repositories built in the constructor, and reports exceptions to the user through dialogs,
 * toasts or HandleUIException instead of rethrowing them. Search, variants, units of measure,
 * lookup by ID and the PLU menu read the local repository. Stock, price checks and cross-sell IDs
 * use the remote repository. Barcode lookups also pass the barcode mask and transaction
 * repositories and the current terminal's store ID. On failure a method returns null, 0, an empty
 * list or an UnknownRetailItem, depending on the method, so callers must check for those values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using LSRetail.Mobile.POS.Core.Domain.Images;
using LSRetail.Mobile.POS.Core.Domain.Items;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Items;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Transactions;
using LSRetail.Omni.Domain.DataModel.Base.Requests;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions.Exceptions;
using LSRetail.Omni.Domain.Services.Pos.Items;
using LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.Images;
using LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.Items;
using LSRetail.Omni.Domain.DataModel.Loyalty.Replication;
using LSRetail.Omni.Domain.DataModel.Loyalty.Baskets;
using Plugin.Settings.Abstractions;
using static Presentation.Utils.AppData;
using GUIExtensions;
using LSRetail.Omni.Domain.DataModel.Pos.Barcodes;

namespace Presentation.Models
{
    public class RetailItemModel : BaseModel
    {
        private ItemService itemService;
        private ImagePosService imageService;
        private ILocalItemRepository localItemRepository;
        private IRemoteItemRepository remoteItemRepository;
        private IBarcodeMaskRepository barcodeMaskRepository;
        private LSRetail.Omni.Domain.Services.Pos.Transactions.ILocalTransactionRepository transactionRepository;

        /// <summary>
        /// Each instance creates its own service and repositories, so two models share no state
        /// through these fields.
        /// </summary>
        public RetailItemModel(Context context) : base(context, null, true)
        {
            itemService = new ItemService();
            imageService = new ImagePosService(new ImagePosRepository());
            localItemRepository = new LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Items.ItemRepository();
            remoteItemRepository = new LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.Items.ItemRepository();
            barcodeMaskRepository = new BarcodeMaskRepository();
            transactionRepository = new TransactionRepository();
        }

        /// <summary>
        /// Searches the local repository only. The busy indicator is hidden after both success and
        /// a handled failure, and on failure the method returns null.
        /// </summary>
        public async Task<List<RetailItem>> RetailItemSearch(string query)
        {
            List<RetailItem> items = null;
            ShowIndicator(true);

            try
            {
                items = await itemService.RetailItemSearchAsync(localItemRepository, query);
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex, true);
            }

            ShowIndicator(false);

            return items;
        }

        /// <summary>
        /// Pass showErrors as false to look up a code without any toast or dialog. Any exception
        /// makes the method return null.
        /// </summary>
        public async Task<BarcodeLookupResult> GetRetailItemByBarcode(string code, bool showErrors = true)
        {
            BarcodeLookupResult result = null;
            try
            {
                result = await itemService.GetRetailItemByBarcodeAsync(localItemRepository, barcodeMaskRepository, transactionRepository, TerminalGetCurrent(Context).Store.Id, code);

                // A missing result and an UnknownRetailItem are both reported as a toast that
                // includes the scanned code, while thrown not-found or blocked exceptions below
                // get a dialog instead.
                if (showErrors && (result == null || result.RetailItem is LSRetail.Omni.Domain.DataModel.Pos.Items.SpecialCase.UnknownRetailItem))
                {
                    ShowToast(string.Format(Context.Resources.GetString(Resource.String.item_not_found), code));                    
                }
            }
            catch (Exception ex)
            {
                if (showErrors)
                {
                    // The type tests run on what GetInnerException returns, but the fallback
                    // branch hands the original exception to HandleUIException.
                    var e = GetInnerException(ex);
                    if (e is ItemNotFoundException)
                    {
                        ShowDialog(Resource.String.item_item_not_found, null);                       
                    }
                    else if (e is ItemBlockedException)
                    {
                        ShowDialog(Resource.String.item_item_blocked, null);
                    }
                    else
                    {
                        HandleUIException(ex);
                    }
                }                
            }
            return result;
        }

        /// <summary>
        /// Stops at the first code that cannot be resolved, waits for the dialog and returns null,
        /// dropping the results already found. For example, with codes A, B, C and B unknown, A is
        /// looked up, the dialog is shown, and C is never queried. An empty list returns an empty
        /// list.
        /// </summary>
        public async Task<List<BarcodeLookupResult>> GetRetailItemsByBarcodes(List<string> codes)
        {
            List<BarcodeLookupResult> result = new List<BarcodeLookupResult>();
            try
            {
                foreach (var value in codes)
                {
                    // The store ID is read from the current terminal again on each iteration.
                    var retailItem = await itemService.GetRetailItemByBarcodeAsync(localItemRepository, barcodeMaskRepository, transactionRepository, TerminalGetCurrent(Context).Store.Id, value);

                    if (retailItem == null || retailItem.RetailItem is LSRetail.Omni.Domain.DataModel.Pos.Items.SpecialCase.UnknownRetailItem)
                    {
                        await ShowDialogAsync(Resource.String.item_not_found_continue);
                        return null;
                    }
                    else
                    {
                        result.Add(retailItem);
                    }
                }
            }
            catch (Exception ex)
            {
                var e = GetInnerException(ex);
                if (e is ItemBlockedException)
                {
                    ShowDialog(Resource.String.item_item_blocked, null);
                }
                else
                {
                    HandleUIException(ex);
                }
                // Any exception also yields null, so callers cannot tell a partial success from a
                // failure.
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Reuses GetRetailItemByBarcode with errors shown, so a code that is not found has already
        /// produced a toast or dialog before this method does anything further.
        /// </summary>
        public async Task AddItemToTransactionByItemBarcode(string code, int qty = 1)
        {
            var retailItem = await GetRetailItemByBarcode(code);
            if (retailItem != null && !(retailItem.RetailItem is LSRetail.Omni.Domain.DataModel.Pos.Items.SpecialCase.UnknownRetailItem))
            {
                // AssistedKitchen terminals never get the item added. They see the same not-found
                // toast instead.
                if (TerminalGetCurrent(Context).TerminalType != LSRetail.Omni.Domain.DataModel.Base.Setup.TerminalType.AssistedKitchen)
                {
                    var transactionModel = new Presentation.Models.TransactionModel(Context);
                    // The quantity added is the Qty from the lookup result, and the variant is the
                    // one selected on the returned item.
                    transactionModel.AddItemToRetailTransaction(retailItem.RetailItem, retailItem.RetailItem.SelectedVariant, retailItem.Qty);
                }
                else
                {
                    ShowToast(string.Format(Context.Resources.GetString(Resource.String.item_not_found), code));
                }
            }
        }

        /// <summary>
        /// A zero height or width means no limit: it is replaced with int.MaxValue before the
        /// request.
        /// </summary>
        public async Task<ImageView> ImageGetByRetailItemId(string itemId, string variantId, ImageSize imageSize)
        {
            if (imageSize.Height == 0) { imageSize.Height = int.MaxValue; }
            if (imageSize.Width == 0) { imageSize.Width = int.MaxValue; }

            try
            {
                // The final argument is true when the network manager reports no connection. Only
                // the first image returned is used.
                var image = (await imageService.ImageGetByRetailItemIdAsync(itemId, variantId, imageSize, 1, !NetworkManagerGetCurrent(Context).IsConnected))
                    .FirstOrDefault();

                // An image whose data is null or empty is treated the same as no image.
                if (string.IsNullOrEmpty(image?.Image))
                {
                    return null;
                }
                return image;
            }
            catch (Exception) {                
                return null;
            }
           
        }

        public async Task<List<InventoryResponse>> RetailItemsInStockGet(string itemId, string variantId)
        {
            List<InventoryResponse> inventories = null;
            try
            {
                // Stock is queried on the remote repository for the current terminal. On failure
                // the method returns null after reporting the error.
                inventories = await itemService.RetailItemsInStockGetAsync(remoteItemRepository, string.Empty, TerminalGetCurrent(Context).Id, itemId, variantId, 0);
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex, true);
            }

            return inventories;
        }

        public async Task<decimal> ItemPriceCheck(RetailItem retailItem)
        {
            decimal price = 0;
            try
            {
                // With no transaction, or an empty one, the price is checked against the terminal.
                // Otherwise it is checked in the context of the current transaction.
                if (Transaction == null || Transaction.IsEmpty())
                {
                    price = await itemService.RetailItemPriceCheckAsync(remoteItemRepository, retailItem, TerminalGetCurrent(Context));
                }
                else
                {
                    price = await itemService.RetailItemPriceCheckInTransactionAsync(remoteItemRepository, retailItem, Transaction);
                }
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex, true);
            }

            // A failure returns 0, which callers cannot distinguish from a real zero price.
            return price;
        }

        public async Task<List<RetailItem>> GetCrossSellItems(string storeId, string retailItemId)
        {
            List<RetailItem> items = null;
            try
            {
                // Cross-sell IDs come from the remote repository, but item details come from the
                // local one with an empty unit of measure ID. IDs that resolve to
                // UnknownRetailItem are skipped.
                var ids = await itemService.GetCrossSellItemIdsAsync(remoteItemRepository, storeId, retailItemId);
                // The list is created before the loop. If the remote call fails, the result is
                // null, but if a local lookup throws partway through, the items gathered so far
                // are returned.
                items = new List<RetailItem>();
                foreach (var id in ids)
                {
                    var item = itemService.GetRetailItemById(localItemRepository, id, "");
                    if (!(item is LSRetail.Omni.Domain.DataModel.Pos.Items.SpecialCase.UnknownRetailItem))
                    {
                        items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex, true);
            }

            return items;
        }

        public List<VariantRegistration> GetVariantsByItemId(string itemId)
        {
            try
            {
                return itemService.GetVariantsByItemId(localItemRepository, itemId);
            }
            catch (Exception ex)
            {
                HandleUIException(ex);
            }

            // Returns an empty list after reporting an error, never null on failure.
            return new List<VariantRegistration>();
        }

        public bool RetailItemHasVariant(string itemId)
        {
            try
            {
                var variants = itemService.GetVariantsByItemId(localItemRepository, itemId);

                // True only for a non-null list with at least one variant. A failure reports the
                // error and returns false.
                if (variants != null && variants.Count > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                HandleUIException(ex);
            }

            return false;
        }

        public UnitOfMeasure UnitOfMeasureGetById(string id)
        {
            UnitOfMeasure item = null;

            try
            {
                item = itemService.UnitOfMeasureGetById(localItemRepository, id);
            }
            catch (Exception ex)
            {
                HandleUIException(ex);
            }

            // Null when the lookup threw.
            return item;
        }

        public List<ItemUnitOfMeasure> ItemUnitOfMeasuresGetByItemId(string itemId)
        {
            try
            {
                return itemService.ItemUnitOfMeasuresGetByItemId(localItemRepository, itemId);
            }
            catch (Exception ex)
            {
                HandleUIException(ex);
            }

            return new List<ItemUnitOfMeasure>();
        }

        /// <summary>
        /// Never returns null: any failure shows a message and returns an UnknownRetailItem
        /// carrying the requested itemId. The optional onError callback goes to whichever dialog or
        /// handler is shown.
        /// </summary>
        public RetailItem GetRetailItemById(string itemId, string uomId, Action onError = null)
        {
            try
            {
                return itemService.GetRetailItemById(localItemRepository, itemId, uomId);
            }
            catch (Exception ex)
            {
                var e = GetInnerException(ex);
                if (e is ItemNotFoundException)
                {
                    ShowDialog(Resource.String.item_item_not_found, onError);                    
                }
                else if (e is ItemBlockedException)
                {
                    ShowDialog(Resource.String.item_item_blocked, onError);                    
                }
                else
                {
                    HandleUIException(ex, true, null, onError);
                }
            }                               

            return new LSRetail.Omni.Domain.DataModel.Pos.Items.SpecialCase.UnknownRetailItem(itemId);
        }

        /// <summary>
        /// Reads the PLU menu from the local repository. It returns null on failure after the error
        /// has been reported.
        /// </summary>
        public async Task<List<PLUMenuRetailItem>> GetPluMenuRetailItems()
        {
            List<PLUMenuRetailItem> pluMenuRetailItems = null;
            try
            {
                pluMenuRetailItems = await itemService.PluMenuRetailItemsGetAsync(localItemRepository);
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex, true);
            }

            return pluMenuRetailItems;
        }
    }
}
