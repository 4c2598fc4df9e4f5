/*
 * Asks for a manager's id and password to grant a permission, and keeps asking until the
 * permission is granted or the form is closed some other way. Each round builds a fresh form,
 * looks the manager up through UserModel and checks the permission for that manager. A manager
 * without the permission is told so, and the form comes back. Show returns Positive only for a
 * manager who holds the permission; otherwise it returns the result that closed the form.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Text;
using Android.Widget;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.GUIExtensions.Android.Dialog;
using Presentation.Models;
using Presentation.Utils;

namespace Presentation.Dialogs
{
    public class ManagerPermissionDialog
    {
        private readonly Context context;
        private readonly PermissionEntry permission;

        public ManagerPermissionDialog(Context context, PermissionEntry permission)
        {
            this.context = context;
            this.permission = permission;
        }

        public async Task<AsyncDialog.PosDialogResult> Show()
        {
            // The loop ends only by returning: on a non-positive dialog result, or once a manager
            // with the permission is found.
            while (true)
            {
                // The views are rebuilt each round, so a retry starts with empty fields.
                var layout = new LinearLayout(context);
                layout.Orientation = Orientation.Vertical;
                var staffId = new EditText(context);
                staffId.Id = Resource.Id.logindialog_username;
                staffId.Hint = "Manager";
                var password = new EditText(context);
                password.Id = Resource.Id.logindialog_password;
                password.Hint = "Password";
                password.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
                layout.AddView(staffId);
                layout.AddView(password);

                var dialog = new AsyncDialog(context);
                dialog.SetTitle("Manager permission: " + permission);
                dialog.SetView(layout);
                dialog.SetPositiveButton(Resource.String.ok);
                dialog.SetNegativeButton(Resource.String.cancel);
                var result = await dialog.Show();
                if (result != AsyncDialog.PosDialogResult.Positive)
                {
                    return result;
                }

                // A null staff member brings the form back at once, with no message from this
                // class.
                var manager = await new UserModel(context, true).GetStaff(staffId.Text, password.Text);
                if (manager == null)
                {
                    continue;
                }
                if (HasPermission(manager))
                {
                    return result;
                }

                var denied = new AsyncDialog(context);
                denied.SetMessage("Staff " + manager.Id + " does not have this permission.");
                denied.SetPositiveButton(Resource.String.ok);
                // After the denial is acknowledged, the loop shows the login form again.
                await denied.Show();
            }
        }

        private bool HasPermission(Staff manager)
        {
            // The logged-in staff of the current terminal, used only for the discount comparisons;
            // null when no terminal is available.
            var staff = AppData.TerminalGetCurrent(context)?.Staff;
            try
            {
                switch (permission)
                {
                    case PermissionEntry.PostSale:
                        return manager.CanAddPayment();
                    case PermissionEntry.XZReportPos:
                        return manager.CanPrintXYZReports();
                    case PermissionEntry.TendelDecl:
                        return manager.CanTenderDeclaration();
                    case PermissionEntry.FloatEntry:
                        return manager.CanFloatingDeclaration();
                    case PermissionEntry.OverridePrice:
                        return manager.CanPriceOverride() == PriceOverridePermission.Allowed;
                    case PermissionEntry.DiscountOverMaximum:
                    case PermissionEntry.DiscountPercentage:
                        // Both discount permissions need a strictly higher total-discount limit
                        // than the current staff's, e.g. 20 against 10 passes and 10 against 10
                        // fails; without a current staff member any manager passes.
                        return staff == null || manager.MaxTotalDiscountPercent() > staff.MaxTotalDiscountPercent();
                    default:
                        // Every other permission compares the discount-to-give limits in the same
                        // way.
                        return staff == null || manager.MaxDiscountToGivePercent() > staff.MaxDiscountToGivePercent();
                }
            }
            catch (Exception)
            {
                // An exception from any check counts as not permitted, so the denial message is
                // shown and the form asks again.
                return false;
            }
        }
    }
}
