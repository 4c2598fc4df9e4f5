/*
 * Lists a member contact's transactions using the contact's date-ordered collection, filled once
 * when the view is built. Tapping a row starts the transaction detail activity with the
 * transaction's id and document id type as extras.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using LSRetail.Omni.Domain.DataModel.Base.SalesEntries;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members;
using Presentation.Activities.Base;
using Presentation.Activities.LoyaltyContactTransactionDetail;
using Presentation.Adapters;
using Presentation.Dialogs;
using Presentation.Utils;

namespace Presentation.Activities.LoyaltyContact
{
    public class LoyaltyContactTransactionFragment : PosFragment
    {
        private MemberContact loyaltyContact;

        /// <summary>
        /// The contact is passed through a field rather than Arguments.
        /// </summary>
        public static LoyaltyContactTransactionFragment NewInstance(MemberContact contact)
        {
            return new LoyaltyContactTransactionFragment
            {
                loyaltyContact = contact
            };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = Utils.Utils.ViewUtils.Inflate(inflater, Resource.Layout.loyalty_contact_fragment_contact_transaction, null, true);

            // Each tap starts a separate detail activity; the transaction is identified only by
            // the two extras.
            LoyaltyContactTransactionAdapter adapter = new LoyaltyContactTransactionAdapter(transactionForDisplay =>
            {
                var progress = new PosProgressDialog(Activity);
                progress.SetMessage(Resources.GetString(Resource.String.retrieving));
                progress.Show();

                progress.Dismiss();
                Intent intent = new Intent();
                intent.SetClass(Activity, typeof(LoyaltyContactTransactionDetailActivity));
                intent.PutExtra("TransactionId", transactionForDisplay.Id);
                // IdType is sent as an int, so the receiving side must cast it back to the enum.
                intent.PutExtra("DocumentIdType", (int)transactionForDisplay.IdType);
                StartActivity(intent);
            });

            // The list is set once here and is not reloaded on resume.
            adapter.SetItems(loyaltyContact.TransactionOrderedByDate);

            RecyclerView list = view.FindViewById<RecyclerView>(Resource.Id.transaction_list);
            list.HasFixedSize = true;
            list.SetLayoutManager(new LinearLayoutManager(Activity));
            list.AddItemDecoration(new DefaultItemDecoration(Resources.GetDimensionPixelSize(Resource.Dimension.defaultMargin)));
            list.SetAdapter(adapter);

            return view;
        }
    }
}
