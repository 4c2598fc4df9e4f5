using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members.SpecialCase;
using Presentation.Activities.Base;
using Presentation.Activities.RetailHome;
using Presentation.Activities.RetailPos;
using Presentation.Models;
using Presentation.Utils;
using static Presentation.Utils.Utils;
using Presentation.Views;
using System.Text;

namespace Presentation.Activities.LoyaltyContact
{
    /// <summary>
    /// Shows one member contact's details. Its button adds this contact to the current transaction,
    /// or removes the contact already on it.
    /// </summary>
    public class LoyaltyContactDetailFragment : PosFragment, View.IOnClickListener
    {
        private MemberContact loyaltyContact;
        private TransactionModel transactionModel;
        private ColoredButton addToTransactionButton;

        /// <summary>
        /// The contact is kept only in a field and not in Arguments, so it is set only when the
        /// fragment is built through this factory.
        /// </summary>
        public static LoyaltyContactDetailFragment NewInstance(MemberContact contact)
        {
            return new LoyaltyContactDetailFragment() { loyaltyContact = contact };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            transactionModel = new TransactionModel(Activity);

            var view = ViewUtils.Inflate(inflater, Resource.Layout.fragment_loyalty_contact_detail);

            // With no contact, the detail views keep their layout defaults, but the button below
            // is still wired.
            if (loyaltyContact != null)
            {
                view.FindViewById<TextView>(Resource.Id.memberType).Text = loyaltyContact.Account.Scheme.Description;
                view.FindViewById<TextView>(Resource.Id.memberPoints).Text = string.Format(GetString(Resource.String.LoyaltyPoints), loyaltyContact.FormatPoints(DecimalUtils.GetDecimalFormat(Activity)));
                view.FindViewById<TextView>(Resource.Id.memberName).Text = loyaltyContact.Name;
                // Only the first address is shown. With none, the address view keeps its layout
                // text.
                if (loyaltyContact.Addresses.Count > 0)
                {
                    view.FindViewById<TextView>(Resource.Id.memberAddress).Text = loyaltyContact.Addresses[0].FormatAddress;
                }
                view.FindViewById<TextView>(Resource.Id.memberEmail).Text = loyaltyContact.Email;

                // Each profile description gets a trailing newline. With no profiles the text
                // stays empty and the view is hidden.
                var stringBuilder = new StringBuilder();
                foreach (var profile in loyaltyContact.Profiles)
                {
                    stringBuilder.Append(profile.Description + System.Environment.NewLine);
                }
                var profileText = stringBuilder.ToString();
                if (string.IsNullOrEmpty(profileText))
                {
                    view.FindViewById(Resource.Id.memberProfiles).Visibility = ViewStates.Gone;
                }
                else
                {
                    // TrimEnd strips the trailing newline characters, e.g. "Gold\nVIP\n" becomes
                    // "Gold\nVIP".
                    view.FindViewById<TextView>(Resource.Id.memberProfiles).Text = profileText.TrimEnd(System.Environment.NewLine.ToCharArray());
                }
            }

            addToTransactionButton = view.FindViewById<ColoredButton>(Resource.Id.addToTransaction);
            addToTransactionButton.SetOnClickListener(this);
            SetAddToTransactionButton();

            return view;
        }

        /// <summary>
        /// The label follows the same split as OnClick: add when there is no transaction or no
        /// contact on it, remove otherwise.
        /// </summary>
        private void SetAddToTransactionButton()
        {
            if (AppData.Transaction == null || AppData.Transaction.LoyaltyContact == null)
            {
                addToTransactionButton.SetText(Resource.String.AddToTransactionButton);
            }
            else
            {
                addToTransactionButton.SetText(Resource.String.RemoveFromTransactionButton);
            }
        }

        public async void OnClick(View v)
        {
            if (v.Id == Resource.Id.addToTransaction)
            {
                // With no transaction yet, one is created and the home screen brought forward
                // before the contact is attached. The POS screen is then opened over it.
                if (AppData.Transaction == null)
                {
                    if (AppData.Transaction == null)
                    {
                        await transactionModel.CreateRetailTransaction();
                        var homeIntent = new Intent();
                        homeIntent.SetClass(Activity, typeof(RetailHomeActivity));
                        homeIntent.AddFlags(ActivityFlags.SingleTop); // If the activity is already at the top of the history stack, it is re-used, and onNewIntent() is called in the activity.
                        homeIntent.AddFlags(ActivityFlags.ClearTop); // If an instance of the activity exists in the current task, all activities above it are shut-down and the intent is delivered to the activity via onNewIntent().
                        StartActivity(homeIntent);
                    }

                    transactionModel.AddLoyaltyContactToTransaction(loyaltyContact);
                    // Open POS
                    var intent = new Intent();
                    intent.SetClass(Activity, typeof(RetailPosActivity));
                    intent.AddFlags(ActivityFlags.SingleTop); // If the activity is already at the top of the history stack, it is re-used, and onNewIntent() is called in the activity.
                    intent.AddFlags(ActivityFlags.ClearTop); // If an instance of the activity exists in the current task, all activities above it are shut-down and the intent is delivered to the activity via onNewIntent().
                    StartActivity(intent);
                }
                else if (AppData.Transaction.LoyaltyContact == null)
                {
                    transactionModel.AddLoyaltyContactToTransaction(loyaltyContact);
                    Activity.OnBackPressed();
                }
                else
                {
                    // Removes whatever contact is on the transaction, which may not be the one
                    // shown here.
                    transactionModel.RemoveLoyaltyContactFromTransaction();
                    Activity.OnBackPressed();
                }
            }
        }
    }
}
