/*
 * Resolves items for the point of sale from local and back-office repositories, which callers pass
 * into each method rather than the service holding them. A scanned code goes through a fixed
 * order: exact barcode, then each barcode mask in turn, then the code as an item id, then an
 * unknown-item placeholder. Item lookups by id here go through GetRetailItemById, so the not-found
 * and blocked checks also apply to items reached by barcodes and masks. Null list results become
 * empty lists, and synchronous local lookups run through Task.Run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LSRetail.Omni.Domain.DataModel.Base.Requests;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Pos.Barcodes;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using LSRetail.Omni.Domain.DataModel.Pos.Items.SpecialCase;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions.Exceptions;
using LSRetail.Omni.Domain.Services.Pos.Transactions;

namespace LSRetail.Omni.Domain.Services.Pos.Items
{
    public class ItemService
    {
        public Task<List<RetailItem>> RetailItemSearchAsync(ILocalItemRepository repository, string search)
        {
            // A null search becomes empty, which under the repository contract lists items rather
            // than finding none.
            return Task.Run(() => repository.ItemsSearch((search ?? string.Empty).Trim()) ?? new List<RetailItem>());
        }

        // A scanned code: an item barcode, a barcode with embedded quantity or price (masks), or an item id.
        // Unknown codes give an UnknownRetailItem; a known code whose item is missing or blocked throws.
        public Task<BarcodeLookupResult> GetRetailItemByBarcodeAsync(ILocalItemRepository repository, IBarcodeMaskRepository maskRepository, ILocalTransactionRepository transactionRepository, string storeId, string barcode)
        {
            return Task.Run(() => GetRetailItemByBarcode(repository, maskRepository, barcode));
        }

        public async Task<List<InventoryResponse>> RetailItemsInStockGetAsync(IRemoteItemRepository repository, string storeId, string terminalId, string itemId, string variantId, int arrivingInStockInDays)
        {
            // A null store id becomes empty, which the repository treats as all stores; a null
            // variant id likewise becomes empty.
            return await repository.ItemsInStockGetAsync(storeId ?? string.Empty, terminalId, itemId, variantId ?? string.Empty, arrivingInStockInDays) ?? new List<InventoryResponse>();
        }

        public Task<decimal> RetailItemPriceCheckAsync(IRemoteItemRepository repository, RetailItem item, Terminal terminal)
        {
            return repository.PriceCheckAsync(item, terminal);
        }

        // Without sale lines this is the plain price check.
        public Task<decimal> RetailItemPriceCheckInTransactionAsync(IRemoteItemRepository repository, RetailItem item, RetailTransaction transaction)
        {
            if (transaction == null || transaction.IsEmpty())
            {
                // With a null transaction, the plain price check receives a null terminal.
                return repository.PriceCheckAsync(item, transaction?.Terminal);
            }
            return repository.PriceCheckInTransactionAsync(item, transaction);
        }

        public async Task<IEnumerable<string>> GetCrossSellItemIdsAsync(IRemoteItemRepository repository, string storeId, string itemId)
        {
            List<string> ids = await repository.CrossSellItemIdsGetAsync(storeId, itemId) ?? new List<string>();
            // Blank ids, the item itself and duplicates are dropped; e.g. [A, "", B, A, X] for
            // item X gives [A, B].
            return ids.Where(x => !string.IsNullOrEmpty(x) && x != itemId).Distinct().ToList();
        }

        // The item with the unit uomId selected ("" keeps the item's own unit).
        public RetailItem GetRetailItemById(ILocalItemRepository repository, string itemId, string uomId)
        {
            RetailItem item = repository.ItemGetById(itemId);
            if (item == null)
            {
                throw new ItemNotFoundException(itemId);
            }
            if (item.Blocked)
            {
                throw new ItemBlockedException(itemId);
            }
            if (!string.IsNullOrEmpty(uomId))
            {
                // An unknown unit id leaves the item's current unit in place instead of clearing
                // it.
                item.UnitOfMeasure = repository.UnitOfMeasureGetById(uomId) ?? item.UnitOfMeasure;
            }
            return item;
        }

        public List<VariantRegistration> GetVariantsByItemId(ILocalItemRepository repository, string itemId)
        {
            return repository.VariantsGetByItemId(itemId) ?? new List<VariantRegistration>();
        }

        public UnitOfMeasure UnitOfMeasureGetById(ILocalItemRepository repository, string uomId)
        {
            // A null or empty id returns null without asking the repository.
            return string.IsNullOrEmpty(uomId) ? null : repository.UnitOfMeasureGetById(uomId);
        }

        public List<ItemUnitOfMeasure> ItemUnitOfMeasuresGetByItemId(ILocalItemRepository repository, string itemId)
        {
            return repository.ItemUnitOfMeasuresGetByItemId(itemId) ?? new List<ItemUnitOfMeasure>();
        }

        // Ordered by page and button.
        public Task<List<PLUMenuRetailItem>> PluMenuRetailItemsGetAsync(ILocalItemRepository repository)
        {
            return Task.Run(() => (repository.PluMenuRetailItemsGet() ?? new List<PLUMenuRetailItem>()).OrderBy(x => x.PageId).ThenBy(x => x.PageIndex).ToList());
        }

        #region Barcodes

        private BarcodeLookupResult GetRetailItemByBarcode(ILocalItemRepository repository, IBarcodeMaskRepository maskRepository, string code)
        {
            // Null becomes empty and surrounding whitespace is dropped before any lookup, so the
            // mask length comparison uses the trimmed code.
            code = (code ?? string.Empty).Trim();
            ItemBarcode barcode = repository.BarcodeGetByCode(code);
            if (barcode != null)
            {
                // A direct barcode always means a quantity of one; embedded quantities come only
                // from masks.
                return new BarcodeLookupResult(ItemFromBarcode(repository, barcode), 1m);
            }

            // Masks are tried in repository order and the first that yields an item wins; a null
            // mask repository skips this step.
            foreach (BarcodeMask mask in maskRepository?.BarcodeMasksGet() ?? new List<BarcodeMask>())
            {
                BarcodeLookupResult result = LookupWithMask(repository, mask, code);
                if (result != null)
                {
                    return result;
                }
            }

            // Checked first so an unknown id reaches the placeholder instead of the not-found
            // exception from GetRetailItemById; a blocked item still throws.
            if (repository.ItemGetById(code) != null)
            {
                return new BarcodeLookupResult(GetRetailItemById(repository, code, string.Empty), 1m);
            }
            return new BarcodeLookupResult(new UnknownRetailItem(code), 1m);
        }

        private RetailItem ItemFromBarcode(ILocalItemRepository repository, ItemBarcode barcode)
        {
            // The barcode's unit replaces the item's own unit when the barcode has one.
            RetailItem item = GetRetailItemById(repository, barcode.ItemId, barcode.UnitOfMeasureId);
            if (!string.IsNullOrEmpty(barcode.VariantId))
            {
                // Variants already on the item are reused, otherwise they are loaded; no matching
                // variant leaves SelectedVariant null.
                List<VariantRegistration> variants = item.Variants != null && item.Variants.Count > 0 ? item.Variants : GetVariantsByItemId(repository, item.Id);
                item.SelectedVariant = variants.FirstOrDefault(x => x.Id == barcode.VariantId);
            }
            return item;
        }

        // null when the code does not fit the mask or its item part is no barcode.
        private BarcodeLookupResult LookupWithMask(ILocalItemRepository repository, BarcodeMask mask, string code)
        {
            string pattern = mask.Mask ?? string.Empty;
            // Mask and code are compared position by position, so their lengths must be equal.
            if (pattern.Length == 0 || pattern.Length != code.Length)
            {
                return null;
            }

            string itemPart = string.Empty, quantityPart = string.Empty, pricePart = string.Empty;
            for (int i = 0; i < pattern.Length; i++)
            {
                // Mask letters are case-insensitive. Digits must appear literally in the code; I,
                // Q and P collect item, quantity and price characters; any other mask character is
                // ignored.
                char m = char.ToUpperInvariant(pattern[i]);
                if (char.IsDigit(m))
                {
                    if (code[i] != m)
                    {
                        return null;
                    }
                }
                else if (m == 'I')
                {
                    itemPart += code[i];
                }
                else if (m == 'Q')
                {
                    quantityPart += code[i];
                }
                else if (m == 'P')
                {
                    pricePart += code[i];
                }
            }

            RetailItem item;
            // The item part is tried as a barcode first, then as an item id; an empty item part
            // can match only as a barcode.
            ItemBarcode barcode = repository.BarcodeGetByCode(itemPart);
            if (barcode != null)
            {
                item = ItemFromBarcode(repository, barcode);
            }
            else if (itemPart.Length > 0 && repository.ItemGetById(itemPart) != null)
            {
                item = GetRetailItemById(repository, itemPart, string.Empty);
            }
            else
            {
                return null;
            }

            decimal qty = 1m;
            // Decimals is the number of implied decimal places in the embedded number; e.g. 3
            // decimals gives a factor of 1000.
            decimal factor = (decimal)Math.Pow(10, mask.Decimals);
            // Quantity takes precedence over price. Example: quantity digits 01500 with 3 decimals
            // give 1.5.
            if (quantityPart.Length > 0 && long.TryParse(quantityPart, out long quantity))
            {
                qty = quantity / factor;
            }
            else if (pricePart.Length > 0 && long.TryParse(pricePart, out long price) && item.GetUnitPrice() > 0)
            {
                // An embedded price becomes a quantity by dividing it by the unit price, rounded
                // to three places; e.g. digits 00450 with 2 decimals are 4.50, which at a unit
                // price of 3.00 gives 1.5. A zero unit price or digits that do not parse leave the
                // quantity at one.
                qty = Math.Round(price / factor / item.GetUnitPrice(), 3, MidpointRounding.AwayFromZero);
            }
            return new BarcodeLookupResult(item, qty);
        }

        #endregion
    }
}
