/*
 * Builds the per-store stock list for one item from the fragment arguments. The item description
 * becomes the activity title, and a JSON list of inventory responses is deserialized. That list is
 * filtered to the stores the terminal model returns and reordered so the terminal's own store
 * comes first. It is then handed, with the stores, to the adapter.
 */
using System.Linq;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Presentation.Activities.Base;
using Presentation.Adapters;
using Presentation.Models;
using Presentation.Utils;
using static Presentation.Utils.Utils;

namespace Presentation.Activities.RetailItemStock
{
    public class RetailItemStockFragment : PosFragment
    {
        private RecyclerView list;
        private RetailItemStockAdapter adapter;
        private TerminalModel terminalModel;

        public override Android.Graphics.Color TabletBackgroundColor
        {
            get { return new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.tileBackgroundLight)); }
        }

        public static RetailItemStockFragment NewInstance()
        {
            return new RetailItemStockFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            terminalModel = new TerminalModel(Activity);

            View view = ViewUtils.Inflate(inflater, Resource.Layout.fragment_retail_storestock, null);
            list = view.FindViewById<RecyclerView>(Resource.Id.recyclerPosStoreStock);
            adapter = new RetailItemStockAdapter();
            list.SetLayoutManager(new LinearLayoutManager(Activity));
            list.HasFixedSize = true;
            list.AddItemDecoration(new DefaultItemDecoration(Resources.GetDimensionPixelSize(Resource.Dimension.cardview_bottom_margin)));
            list.SetAdapter(adapter);

            // The title is only changed when the description argument is present.
            if (Arguments.ContainsKey("RetailItemDescription"))
            {
                Activity.Title = Arguments.GetString("RetailItemDescription");
            }

            var stores = terminalModel.GetStores();

            var gjc = new GenericJsonConverter<System.Collections.Generic.List<LSRetail.Omni.Domain.DataModel.Base.Requests.InventoryResponse>>();
            var inventory = gjc.DeserializeItem(Arguments.GetString("RetailItemInventory"));
            // Drops inventory for any store not in the terminal's store list; for example, entries
            // for stores A, B and C with known stores A and C leave A and C.
            inventory.RemoveAll(x => !stores.Exists(store => store.Id == x.StoreId));

            // Moves the current terminal's store to the top: with order A, C and terminal store C
            // the list becomes C, A; if that store has no entry, the order is unchanged.
            var first = inventory.FirstOrDefault(x => x.StoreId == AppData.TerminalGetCurrent(Activity).Store.Id);
            if (first != null)
            {
                inventory.Remove(first);
                inventory.Insert(0, first);
            }

            adapter.SetItems(inventory, stores);
            return view;
        }
    }
}
