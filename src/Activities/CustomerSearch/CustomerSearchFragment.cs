/*
 * Searches customers with a query from a SearchView, on the field picked in a spinner, and lists
 * the matches. The spinner's labels and the search types are parallel lists, so the selected
 * position picks the CustomerSearchType sent to CustomerModel. Searches run only on submit, and
 * closing the search view submits an empty query. Tapping a result adds that customer to the
 * current transaction and returns to RetailPosActivity.
 */
using System;
using System.Collections.Generic;
using AndroidX.AppCompat.Widget;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using AndroidX.Core.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using Presentation.Activities.Base;
using Presentation.Activities.RetailPos;
using Presentation.Adapters;
using Presentation.Models;
using Presentation.Utils;
using static Presentation.Utils.Utils;
using SearchView = AndroidX.AppCompat.Widget.SearchView;

namespace Presentation.Activities.CustomerSearch
{
    public class CustomerSearchFragment : PosFragment,
        SearchView.IOnQueryTextListener,
        SearchView.IOnCloseListener
    {
        private CustomerModel customerModel;
        private TransactionModel transactionModel;
        private CustomerSearchAdapter adapter;
        private List<CustomerSearchType> availableContactSearchTypes;
        private List<string> contactSearchTypeNames;
        private SearchView searchKey;
        private RecyclerView list;
        private Spinner searchType;

        /// <summary>
        /// Overrides the base fragment's tablet background with the accent-dark colour.
        /// </summary>
        public override Color TabletBackgroundColor
        {
            get { return new Color(ContextCompat.GetColor(Activity, Resource.Color.colorAccentDark)); }
        }


        public static CustomerSearchFragment NewInstance()
        {
            return new CustomerSearchFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            customerModel = new CustomerModel(Activity);
            transactionModel = new TransactionModel(Activity);

            // Picking a customer adds it to the transaction, then ClearTop with SingleTop brings
            // the existing RetailPosActivity forward by closing the activities above it; this
            // activity is finished as well.
            adapter = new CustomerSearchAdapter((customer) =>
            {
                transactionModel.AddCustomerToTransaction(customer);
                Intent intent = new Intent();
                intent.SetClass(Activity, typeof(RetailPosActivity));
                intent.AddFlags(ActivityFlags.ClearTop);
                intent.AddFlags(ActivityFlags.SingleTop);
                StartActivity(intent);
                Activity.Finish();
                
            });

            var view = ViewUtils.Inflate(inflater, Resource.Layout.customer_search_content);

            this.list = view.FindViewById<RecyclerView>(Resource.Id.list);
            this.list.SetLayoutManager(new LinearLayoutManager(Activity));
            this.list.AddItemDecoration(new DefaultItemDecoration(Resources.GetDimensionPixelSize(Resource.Dimension.spacing_normal)));
            this.list.HasFixedSize = true;
            this.list.SetAdapter(adapter);

            searchKey = view.FindViewById<SearchView>(Resource.Id.searchKey);
            searchKey.SetIconifiedByDefault(false);
            searchKey.SetOnQueryTextListener(this);
            searchKey.SetOnCloseListener(this);

            // Order must match contactSearchTypeNames entry for entry, because CustomerSearch
            // indexes this list with the spinner position.
            this.availableContactSearchTypes = new List<CustomerSearchType>{
                CustomerSearchType.Name,
                CustomerSearchType.Email,
                CustomerSearchType.Phone,
                CustomerSearchType.Account
            };

            this.contactSearchTypeNames = new List<string>(){
                GetString(Resource.String.SearchByName),
                GetString(Resource.String.SearchByEmail),
                GetString(Resource.String.SearchByPhone),
                GetString(Resource.String.SearchByAccount)
            };

            searchType = view.FindViewById<Spinner>(Resource.Id.spinnerType);
            ArrayAdapter dataAdapter = new ArrayAdapter(Activity,
                Android.Resource.Layout.SimpleSpinnerItem, this.contactSearchTypeNames);
            dataAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            searchType.Adapter = dataAdapter;
            // Starts on search by name, which is index 0 here.
            searchType.SetSelection(availableContactSearchTypes.IndexOf(CustomerSearchType.Name));

            return view;
        }
        /// <summary>
        /// Returning false keeps the default behaviour; typing alone starts no search.
        /// </summary>
        public bool OnQueryTextChange(string newText)
        {
            return false;
        }

        public bool OnQueryTextSubmit(string query)
        {
            // Focus is cleared before searching so the field stops editing; returning false leaves
            // the rest to the SearchView.
            searchKey.ClearFocus();
            this.CustomerSearch(query);
            return false;
        }

        /// <summary>
        /// Runs without being awaited; a null result leaves the list showing the previous matches,
        /// otherwise the new ones replace them.
        /// </summary>
        private async void CustomerSearch(string query)
        {
            var customers = await customerModel.CustomerSearch(query, availableContactSearchTypes[searchType.SelectedItemPosition]);
            if (customers != null)
            {
                adapter.SetItems(customers);
            }
        }

        /// <summary>
        /// Closing goes through the submit path with an empty query, so the list changes only by
        /// what that search returns.
        /// </summary>
        public bool OnClose()
        {
            this.OnQueryTextSubmit("");
            return false;
        }
    }
}
