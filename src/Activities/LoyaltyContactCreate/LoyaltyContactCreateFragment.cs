/*
 * Collects user name, email, password with confirmation, and first name for a new member contact,
 * from either the button or the keyboard's Done action on the first name field. The fields are
 * checked in order, and only the first failed check is reported, in a dialog. Valid data is sent
 * to the contact model to be created. On success, the created contact is stored in
 * AppData.ActivityData, the contact screen is started, and this screen is closed.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.Fragment.App;
using Android.App;
using Android.Widget;
using Presentation.Activities.Base;
using Presentation.Dialogs;
using Presentation.Utils;
using Fragment = AndroidX.Fragment.App.Fragment;
using Resource = Presentation.Resource;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Presentation.Views;
using Presentation.Models;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members;

namespace Presentation.Activities.LoyaltyContactCreate
{
    public class LoyaltyContactCreateFragment : PosFragment, View.IOnClickListener, TextView.IOnEditorActionListener
    {
        private LoyaltyContactModel loyaltyContactModel;

        private EditText username;
        private EditText email;
        private EditText password;
        private EditText confirmPassword;
        private EditText firstName;
        private ColoredButton button;

        /// <summary>
        /// Takes no arguments; the host activity sets Arguments afterwards.
        /// </summary>
        public static LoyaltyContactCreateFragment NewInstance()
        {
            return new LoyaltyContactCreateFragment
            {
            };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = Utils.Utils.ViewUtils.Inflate(inflater, Resource.Layout.loyalty_contact_fragment_create, null, true);

            username = view.FindViewById<EditText>(Resource.Id.username);
            email = view.FindViewById<EditText>(Resource.Id.email);
            password = view.FindViewById<EditText>(Resource.Id.password);
            confirmPassword = view.FindViewById<EditText>(Resource.Id.confirmPassword);
            firstName = view.FindViewById<EditText>(Resource.Id.firstName);
            button = view.FindViewById<ColoredButton>(Resource.Id.button);
            // Only the first name field, the last one in the form, listens for editor actions.
            firstName.SetOnEditorActionListener(this);
            button.SetOnClickListener(this);

            loyaltyContactModel = new LoyaltyContactModel(Activity);

            return view;
        }

        /// <summary>
        /// Returns false after showing the message for the first failing rule, checked in this
        /// order: user name, email, password, password match, first name. For example, with the
        /// user name filled and the email empty, only the email message appears, even if the
        /// passwords also differ. Passwords are compared as exact, case-sensitive strings.
        /// </summary>
        private bool ValidateData()
        {
            if (string.IsNullOrEmpty(username.Text))
            {
                AlertDialog.Builder dialog = new AlertDialog.Builder(Activity);
                dialog.SetMessage(GetString(Resource.String.EmptyUserMsg));
                dialog.SetPositiveButton(Resource.String.ok, (sender, args) => { /* ignore */ });
                dialog.Show();
                return false;
            }

            if (string.IsNullOrEmpty(email.Text))
            {
                AlertDialog.Builder dialog = new AlertDialog.Builder(Activity);
                dialog.SetMessage(GetString(Resource.String.EmptyEmailMsg));
                dialog.SetPositiveButton(Resource.String.ok, (sender, args) => { /* ignore */ });
                dialog.Show();
                return false;
            }

            if (string.IsNullOrEmpty(password.Text))
            {
                AlertDialog.Builder dialog = new AlertDialog.Builder(Activity);
                dialog.SetMessage(GetString(Resource.String.EmptyPasswordMsg));
                dialog.SetPositiveButton(Resource.String.ok, (sender, args) => { /* ignore */ });
                dialog.Show();
                return false;
            }

            if (password.Text != confirmPassword.Text)
            {
                AlertDialog.Builder dialog = new AlertDialog.Builder(Activity);
                dialog.SetMessage(GetString(Resource.String.PasswordsMatchMsg));
                dialog.SetPositiveButton(Resource.String.ok, (sender, args) => { /* ignore */ });
                dialog.Show();
                return false;
            }

            if (string.IsNullOrEmpty(firstName.Text))
            {
                AlertDialog.Builder dialog = new AlertDialog.Builder(Activity);
                dialog.SetMessage(GetString(Resource.String.EmptyFirstNameMsg));
                dialog.SetPositiveButton(Resource.String.ok, (sender, args) => { /* ignore */ });
                dialog.Show();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false so the action is not consumed and the keyboard's default handling still
        /// runs after CreateContact is started.
        /// </summary>
        public bool OnEditorAction(TextView v, Android.Views.InputMethods.ImeAction actionId, KeyEvent e)
        {
            if (v.Id == Resource.Id.firstName)
            {
                if (actionId == Android.Views.InputMethods.ImeAction.Done)
                    CreateContact();
            }

            return false;
        }

        public void OnClick(View v)
        {
            if (v.Id == Resource.Id.button)
                CreateContact();
        }

        /// <summary>
        /// A null result from the model leaves the form open with its entered values.
        /// </summary>
        private async void CreateContact()
        {
            if (ValidateData())
            {
                MemberContact createdLoyaltyContact = await loyaltyContactModel.ContactCreate(new MemberContact
                {
                    UserName = username.Text,
                    Email = email.Text,
                    Password = password.Text,
                    FirstName = firstName.Text
                });

                if (createdLoyaltyContact != null)
                {
                    // The new contact is handed to the next screen through AppData.ActivityData
                    // rather than intent extras. Finish then removes the create form from the back
                    // stack.
                    AppData.ActivityData = createdLoyaltyContact;
                    Intent intent = new Intent();
                    intent.SetClass(Activity, typeof(Presentation.Activities.LoyaltyContact.LoyaltyContactActivity));
                    StartActivity(intent);
                    Activity.Finish();
                }
            }
        }
    }
}
