/*
 * Logs a staff member in on the current terminal. While the network manager reports a connection,
 * the credentials are checked with the server; otherwise they are checked against the locally
 * stored staff record. Login clears the terminal's staff and asks GetStaff for a match. Only on a
 * non-null result does it record the login locally, take up a pending sale if none is active, then
 * set the terminal's staff and save its id in preferences. GetStaff passes any failure to
 * HandleUIExceptionAsync and returns null, so Login never has to catch an exception from it.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using LSRetail.Omni.Domain.DataModel.Base;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Base.Setup.SpecialCase;
using LSRetail.Omni.Domain.DataModel.Pos.DTO;
using Presentation.Utils;
using static Presentation.Utils.Utils;
using LocalTerminalRepository = LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Terminals.TerminalRepository;
using LocalTransactionRepository = LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Transactions.TransactionRepository;
using StaffRepository = LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.Terminals.StaffRepository;

namespace Presentation.Models
{
    public class UserModel : BaseModel
    {
        public UserModel(Context context, bool showErrors) : base(context, null, showErrors)
        {
        }

        public async Task Login(string userName, string password, bool loginFromInventory)
        {
            var terminal = AppData.TerminalGetCurrent(Context);
            // With no current terminal the call returns quietly, changing nothing and showing
            // nothing.
            if (terminal == null)
            {
                return;
            }
            // Cleared first, so a failed login leaves UnknownStaff on the terminal rather than
            // whoever was logged in before.
            terminal.Staff = new UnknownStaff();

            var staff = await GetStaff(userName, password);
            if (staff != null)
            {
                try
                {
                    // Recorded locally so the terminal reloaded after a replication keeps its staff.
                    await Task.Run(() => new LocalTerminalRepository().StaffLogin(terminal.Id, userName, password));

                    // A sale left unfinished on the terminal is taken up again (the home screen resumes it).
                    if (AppData.Transaction == null)
                    {
                        var unfinished = await Task.Run(() => new LocalTransactionRepository().UnfinishedTransactionGet(terminal.Id));
                        if (unfinished != null)
                        {
                            unfinished.Terminal = terminal;
                            AppData.Transaction = unfinished;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure in recording or resuming is only logged, and the login still
                    // completes below.
                    LogError(ex);
                }
                terminal.Staff = staff;
                PreferenceUtils.SetString(Context, PreferenceUtils.StaffLoggedIn, staff.Id);
            }
        }

        // The staff member with these credentials, or null (the error is shown).
        public async Task<Staff> GetStaff(string staffId, string password)
        {
            try
            {
                if (string.IsNullOrEmpty(staffId))
                {
                    throw new UIException(UIErrorMsgCode.EmptyUsername);
                }
                if (string.IsNullOrEmpty(password))
                {
                    throw new UIException(UIErrorMsgCode.EmptyPassword);
                }

                var storeId = AppData.TerminalGetCurrent(Context)?.Store?.Id;
                if (AppData.NetworkManagerGetCurrent(Context).IsConnected)
                {
                    try
                    {
                        // If the server rejects the credentials, or fails in any way other than a
                        // failed connection, the error goes to the outer catch with no local
                        // retry.
                        return await new StaffRepository().StaffLogonAsync(storeId, staffId, password);
                    }
                    catch (LSOmniException ex) when (ex.StatusCode == StatusCode.ErrorConnectionFailed)
                    {
                        // Marking the server down makes IsConnected false, so later logins go
                        // straight to the local record until the status is set back. This call
                        // falls through to it now.
                        AppData.NetworkManagerGetCurrent(Context).SetConnectionStatus(false, NetworkChangeSource.ServerConnection);
                    }
                }

                var staff = await Task.Run(() => new LocalTerminalRepository().StaffGetById(staffId));
                // Offline, the typed password is compared as a plain string with the one stored
                // for that staff member.
                if (staff == null || staff.Password != password)
                {
                    throw new LSOmniException(StatusCode.Sec1ity_LogonFailed, "Login failed");
                }
                return staff;
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
                return null;
            }
        }
    }
}
