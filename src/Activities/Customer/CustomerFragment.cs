/*
 * Shows the customer attached to the current transaction and lets the user remove them. When the
 * transaction only holds an UnknownCustomer placeholder, its Id is used as a card id to fetch the
 * full customer, which is added to the transaction before the fields are filled. Removing a real
 * customer goes through TransactionModel and then closes the activity.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.Retail.SpecialCase;
using Presentation.Activities.Base;
using Presentation.Models;
using Presentation.Utils;
using static Presentation.Utils.Utils;
using Presentation.Views;

namespace Presentation.Activities.Customer
{
    public class CustomerFragment : PosFragment,
        View.IOnClickListener
    {
        private TransactionModel transactionModel;
        private CustomerModel customerModel;
        /// <summary>
        /// Cached in OnCreateView so LoadCustomer can fill them after its await completes.
        /// </summary>
        private TextView name;
        private TextView email;
        private TextView address;
        private TextView phone;

        public static CustomerFragment NewInstance()
        {
            return new CustomerFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            transactionModel = new TransactionModel(Activity);
            customerModel = new CustomerModel(Activity);

            var view = ViewUtils.Inflate(inflater, Resource.Layout.customer);

            name = view.FindViewById<TextView>(Resource.Id.customer_name);
            email = view.FindViewById<TextView>(Resource.Id.customer_email);
            address = view.FindViewById<TextView>(Resource.Id.customer_address);
            phone = view.FindViewById<TextView>(Resource.Id.customer_phone);

            view.FindViewById<ColoredButton>(Resource.Id.RemoveCustomer).SetOnClickListener(this);

            // LoadCustomer is async void and not awaited, so the view is returned first and the
            // fields fill in once the lookup finishes.
            LoadCustomer();

            return view;
        }

        /// <summary>
        /// After a successful lookup the method calls itself to reread the transaction's customer
        /// and fill the fields; the outer call then also continues into the display block below. If
        /// the lookup returns null the placeholder stays and nothing is shown.
        /// </summary>
        private async void LoadCustomer()
        {

            if (AppData.Transaction.Customer is UnknownCustomer)
            {
                var cardId = AppData.Transaction.Customer.Id;
                var customer = await customerModel.CustomerGetById(cardId);
                if (customer != null)
                {
                    transactionModel.AddCustomerToTransaction(customer);
                    LoadCustomer();
                }
            }

            // A null customer or a remaining placeholder leaves every field as laid out.
            if (AppData.Transaction.Customer != null && AppData.Transaction.Customer is UnknownCustomer == false)
            {
                name.Text = AppData.Transaction.Customer.Name;
                email.Text = AppData.Transaction.Customer.Email;

                // With no address only the address view is hidden; the phone view is left
                // untouched because the phone number is read from the address.
                if (AppData.Transaction.Customer.Address == null)
                {
                    this.address.Visibility = ViewStates.Gone;
                }
                else
                {
                    // Address1, PostCode and City are joined on separate lines.
                    this.address.Text = AppData.Transaction.Customer.Address.Address1 +
                        System.Environment.NewLine + AppData.Transaction.Customer.Address.PostCode + System.Environment.NewLine +
                        AppData.Transaction.Customer.Address.City;

                    if (string.IsNullOrEmpty(AppData.Transaction.Customer.Address.PhoneNumber))
                    {
                        this.phone.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        this.phone.Text = AppData.Transaction.Customer.Address.PhoneNumber;
                    }
                }
            }
        }

        public void OnClick(View v)
        {
            if (v.Id == Resource.Id.RemoveCustomer)
            {
                // With no real customer there is nothing to remove, so the screen stays open.
                if (AppData.Transaction.Customer == null ||
                    AppData.Transaction.Customer is UnknownCustomer)
                    return;

                // Finishing right after removal returns the user to the previous screen.
                transactionModel.RemoveCustomerFromTransaction();
                this.Activity.Finish();
            }
        }
    }
}
