/*
 * Shared base for the presentation models. It holds the Android context and an optional refresh
 * listener, shows toasts and OK dialogs, and turns exceptions into localized messages for the
 * user. Errors go through HandleUIException or HandleUIExceptionAsync. These unwrap an
 * AggregateException, write the message and stack trace to LogUtils, save an error Log entry
 * through LogError, map the exception to a string resource in GetExceptionErrorMessage and, unless
 * turned off, show that text in a dialog. The mapping tests exception types in a fixed order, then
 * status or error codes, and falls back to the generic Failure_Sys string. The static LogException
 * path logs without a context and shows nothing.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Views;
using AndroidX.AppCompat.App;
using Com.Github.Amlcurran.Showcaseview;
using Com.Github.Amlcurran.Showcaseview.Targets;
using LSPay.Domain.EFT;
using LSPay.Domain.ExternalAccessoryManagement;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Log;
using LSRetail.Omni.Domain.DataModel.Base;
using LSRetail.Omni.Domain.DataModel.Pos.DTO;
using LSRetail.Omni.Domain.DataModel.Pos.Log;
using LSRetail.Omni.Domain.DataModel.Pos.Payments.Exception;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions.Exceptions;
using LSRetail.Omni.Domain.Services.Pos.Log;
using Presentation.Activities.Base;
using Presentation.Utils;
using static Presentation.Utils.Utils;
using Exception = System.Exception;

namespace Presentation.Models
{
    /// <summary>
    /// Subclasses typically wrap each service call in try/catch and pass any exception to
    /// HandleUIExceptionAsync, so the user sees a mapped message and the caller gets a null result
    /// instead of an exception.
    /// </summary>
    public class BaseModel
    {
        /// <summary>
        /// When false, both HandleUIException methods still log the error and return the message
        /// but never show a dialog. It is set only in the constructor.
        /// </summary>
        readonly bool showErrors;
        /// <summary>
        /// Used for toasts, dialogs, resource lookups and the network manager. ShowDialog only
        /// displays anything when this is a PosActivity.
        /// </summary>
        protected readonly Context Context;
        /// <summary>
        /// Optional. When it is null, the indicator requests from ShowIndicator are ignored.
        /// </summary>
        protected readonly IRefreshListener RefreshListener;

        /// <summary>
        /// Created on the first LogError call and reused for later calls. The static LogException
        /// builds its own instance each time instead.
        /// </summary>
        private LogService logService;

        /// <summary>
        /// refreshListener and showErrors have defaults, so a simple model can pass only a context,
        /// as CustomerModel and LoyaltyContactModel do.
        /// </summary>
        public BaseModel(Context context, IRefreshListener refreshListener = null, bool showErrors = true)
        {
            Context = context;
            RefreshListener = refreshListener;
            this.showErrors = showErrors;
        }

        /// <summary>
        /// Sends the broadcast with this model's context, so subclasses need not pass it.
        /// </summary>
        protected void SendBroadcast(string action)
        {
            BroadcastUtils.SendBroadcast(Context, action);
        }

        protected void ShowIndicator(bool show)
        {
            if(RefreshListener != null)
                RefreshListener.ShowIndicator(show);
        }

        /// <summary>
        /// Both toast overloads use the short duration and show the toast directly. Unlike
        /// ShowDialog they do not post to the UI thread, so a caller on a background thread must
        /// switch to the UI thread first.
        /// </summary>
        public void ShowToast(int messageId)
        {
            Android.Widget.Toast.MakeText(Context, messageId, Android.Widget.ToastLength.Short).Show();
        }

        public void ShowToast(string message)
        {
            Android.Widget.Toast.MakeText(Context, message, Android.Widget.ToastLength.Short).Show();
        }

        /// <summary>
        /// Posts the dialog to the UI thread, so it can be called from a background continuation.
        /// If Context is not a PosActivity, nothing is shown and the callback never runs.
        /// </summary>
        public void ShowDialog(int messageId, Action onPositiveClicked = null)
        {
            if (Context is PosActivity activity)
            {
                activity.RunOnUiThread(() =>
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(Context);
                    alert.SetMessage(messageId);
                    // onPositiveClicked is optional; the OK button closes the dialog either way.
                    alert.SetPositiveButton(Resource.String.ok_label, (sender, args) =>
                    {
                        onPositiveClicked?.Invoke();
                    });
                    alert.Show();
                });
            }
        }

        /// <summary>
        /// String overload used by HandleUIException. It follows the same threading and PosActivity
        /// rule as the resource-id version.
        /// </summary>
        public void ShowDialog(string message, Action onPositiveClicked = null)
        {
            if(Context is PosActivity activity)
            {
                activity.RunOnUiThread(() =>
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(Context);
                    alert.SetMessage(message);
                    alert.SetPositiveButton(Resource.String.ok_label, (sender, args) =>
                    {
                        onPositiveClicked?.Invoke();
                    });
                    alert.Show();
                });
            }
        }

        /// <summary>
        /// Unlike ShowDialog, this does not test for PosActivity or switch threads. It returns the
        /// awaited AsyncDialog task, so callers can await the dialog before going on, as
        /// HandleUIExceptionAsync does.
        /// </summary>
        public async Task ShowDialogAsync(int messageId)
        {
            LSRetail.Omni.GUIExtensions.Android.Dialog.AsyncDialog alert = new LSRetail.Omni.GUIExtensions.Android.Dialog.AsyncDialog(Context);
            alert.SetMessage(messageId);
            alert.SetPositiveButton(Resource.String.ok_label);
            await alert.Show();
        }

        public async Task ShowDialogAsync(string message)
        {
            LSRetail.Omni.GUIExtensions.Android.Dialog.AsyncDialog alert = new LSRetail.Omni.GUIExtensions.Android.Dialog.AsyncDialog(Context);
            alert.SetMessage(message);
            alert.SetPositiveButton(Resource.String.ok_label);
            await alert.Show();
        }

        /// <summary>
        /// Unwraps one level only. For an AggregateException it returns InnerException, which is
        /// the first of its inner exceptions; any other exception comes back unchanged. For
        /// example, AggregateException(UIException) yields the UIException. An AggregateException
        /// nested in another stays wrapped and later maps to Failure_Sys.
        /// </summary>
        public static Exception GetInnerException(Exception exception)
        {
            if(exception is AggregateException)
            {
                return exception.InnerException; // InnerException of AggregateException is always populated
            }

            return exception;
        }

        /// <summary>
        /// Static logging for places with no model instance. It writes to LogUtils and saves an
        /// error Log of type System through a new LogService. Because it is async void, callers
        /// cannot await it, and the save may finish after the call returns.
        /// </summary>
        public static async void LogException(Exception ex)
        {
            // Unwrapped first, so the message and stack trace describe the real failure rather
            // than the wrapper.
            ex = GetInnerException(ex);
            LogUtils.Log(ex.Message);
            // StackTrace is null for an exception that was created but never thrown, so it is only
            // logged when present.
            if(ex.StackTrace != null)
                LogUtils.Log(ex.StackTrace);

            LogService logService = new LogService(new LogRepository());
            // Save failures are swallowed, so logging one error never raises a second one.
            try
            {
                await logService.SaveAsync(new Log { Stacktrace = ex.StackTrace, Message = ex.Message, LogLevel = LogLevel.Error, LogType = LogType.System });
            }
            catch(Exception)
            {
                // do nothing we failed to write to log
            }
        }

        /// <summary>
        /// Handles expected UI exceptions recieved from service layer such as DTO based validation etc.
        /// </summary>
        /// <param name="ex"></param>
        public string HandleUIException(Exception ex, bool displayAlert = true, string userMessage = null, Action onPositiveClicked = null)
        {
            // When userMessage is given, the mapping in GetExceptionErrorMessage is skipped
            // entirely, including its connection-status side effect. The exception is still
            // logged.
            ex = GetInnerException(ex);
            LogUtils.Log(ex.Message);
            LogUtils.Log(ex.StackTrace);
            string msg = "";
            if (userMessage != null)
            {
                msg = userMessage;
            }
            else
            {
                msg = GetExceptionErrorMessage(Context, ex);
            }
            // LogError is async void, so the database write runs in the background while the
            // dialog is shown.
            LogError(ex);

            // The message is returned even when no dialog is shown, so callers can display it
            // themselves.
            if(displayAlert && showErrors)
            {
                ShowDialog(msg, onPositiveClicked);
            }
            return msg;
        }

        /// <summary>
        /// Awaitable version for async callers. It has no userMessage or callback parameters, and
        /// its task completes only after ShowDialogAsync's task does.
        /// </summary>
        public async Task<string> HandleUIExceptionAsync(Exception ex, bool displayAlert = true)
        {
            // Without a context neither the resource lookup nor the dialog can work, so it returns
            // an empty string before logging anything.
            if(Context == null)
            {
                return "";
            }

            ex = GetInnerException(ex);
            LogUtils.Log(ex.Message);
            LogUtils.Log(ex.StackTrace);
            string msg = "";
            msg = GetExceptionErrorMessage(Context, ex);
            // Not awaited: the save runs in the background, and a failure in it never reaches this
            // method.
            LogError(ex);
            
            if(displayAlert && showErrors)
            {
                await ShowDialogAsync(msg);
            }
            return msg;
        }

        public async void LogError(Exception exception, string message = "")   // To avoid method recursion not using log util method,
                                                                               // this method can used to log all type of errors
        {
            // The repository is built only when this model first logs an error. That one instance
            // then serves all later calls on the same model.
            if(logService == null)
            {
                logService = new LogService(new LogRepository());
            }
            try
            {
                // Example: message "Sync failed" with exception message "Timeout" saves "Sync
                // failed", Environment.NewLine, "Timeout". A null or empty message saves only
                // "Timeout".
                string messageToSave = string.Empty;
                if(!string.IsNullOrEmpty(message))
                {
                    messageToSave += message + Environment.NewLine;
                }
                messageToSave += exception.Message;
                // The stack trace goes into its own field rather than into the message text.
                await logService.SaveAsync(new Log { LogType = LogType.System, LogLevel = LogLevel.Error, Message = messageToSave, Stacktrace = exception.StackTrace });
            }
            catch(Exception)
            {
                // do nothing we failed to write to log
            }
        }

        /// <summary>
        /// Here we can capture all type of excpected exceptions and can provide meaningful exception error messages
        /// </summary>
        /// <param name="context"></param>
        /// <param name="ex"></param>
        /// <returns></returns>
        private static string GetExceptionErrorMessage(Context context, Exception ex)
        {
            // Type checks run top to bottom and the first match wins, so an exception type that
            // derives from one tested earlier gets the earlier branch's message.
            if(ex is UndertenderingNotAllowedException)
            {
                return context.Resources.GetString(Resource.String.Undertenderingnotallowed);
            }
            if(ex is OvertenderingNotAllowedException)
            {
                return context.Resources.GetString(Resource.String.Overtenderingnotallowed);
            }
            if(ex is OvertenderingExceedsAllowedLimitException)
            {
                return context.Resources.GetString(Resource.String.Overtenderingexceedsallowedlimit);
            }
            if(ex is SuspendedTransactionNotFoundException)
            {
                return context.Resources.GetString(Resource.String.SuspendedTransactionNotFound);
            }
            // UIException carries an ErrorMsgCode, which GetUIErrorMessage turns into a prompt
            // string.
            if(ex is UIException)
            {
                UIException uiException = (UIException)ex;
                return GetUIErrorMessage(context, uiException.ErrorMsgCode);
            }
            // POSSQLException is mapped by its StatusCode through GetSQLStatusCodeMessage.
            if(ex is POSSQLException)
            {
                POSSQLException sqlException = (POSSQLException)ex;
                return GetSQLStatusCodeMessage(context, sqlException.StatusCode);
            }
            if(ex is LSOmniException)
            {
                LSOmniException posOmniException = ((LSOmniException)ex);
                // Besides choosing the message, this branch marks the network manager as
                // disconnected, with ServerConnection as the source. The state change happens on
                // every call that reaches it, from either HandleUIException method.
                if(posOmniException.StatusCode == StatusCode.ErrorConnectionFailed)
                {
                    AppData.NetworkManagerGetCurrent(context).SetConnectionStatus(false, NetworkChangeSource.ServerConnection);
                    return context.Resources.GetString(Resource.String.Failure_Ser_Connect);
                }
                if(posOmniException.StatusCode == StatusCode.POSTerminalMaxnumberReachedException)
                {
                    return context.Resources.GetString(Resource.String.M1ddleware_POSTERMINALMaxnumberReachedException);
                }
                if(posOmniException.StatusCode == StatusCode.Sec1ity_LogonFailed)   // POSOmniException - ErrorLogonFailed
                {
                    return context.Resources.GetString(Resource.String.Loginfailed);
                }
                if(posOmniException.StatusCode == StatusCode.POSTerminalProductTypeInvalid)
                {
                    return context.Resources.GetString(Resource.String.M1ddleware_POSTERMINALProductTypeInvalidException);
                }
                if(posOmniException.StatusCode == StatusCode.POSTerminalNotExistRetailException)
                {
                    return context.Resources.GetString(Resource.String.M1ddleware_POSTERMINALNotExistRetailException);
                }
                if(posOmniException.StatusCode == StatusCode.POSTableNotExist)
                {
                    return context.Resources.GetString(Resource.String.M1ddleware_POSTableNotExist);
                }
                if(posOmniException.StatusCode == StatusCode.POSTerminalReplicationNotAvailable)
                {
                    return context.Resources.GetString(Resource.String.TerminalNotSetup);
                }
                if(posOmniException.StatusCode == StatusCode.POSTerminalingroupNotDefinedException)
                {
                    return context.Resources.GetString(Resource.String.M1ddleware_POSTerminalingroupNotDefinedException);
                }
                // Any other LSOmniException status code gets the generic failure text.
                return context.Resources.GetString(Resource.String.Failure_Sys);
            }
            if(ex is EAException)
            {
                EAException.EAErrorCode errorCode = ((EAException)ex).ErrorCode;
                // Power-off and timeout share one message, and so do the two connection error
                // codes below.
                if(errorCode == EAException.EAErrorCode.Error_DevicePowerOff || errorCode == EAException.EAErrorCode.Error_DeviceTimeout)
                {
                    return context.Resources.GetString(Resource.String.Err_Pos_Power_Off);
                }
                if(errorCode == EAException.EAErrorCode.Error_CardBlocked)
                {
                    return context.Resources.GetString(Resource.String.Err_Card_Locked);
                }
                if(errorCode == EAException.EAErrorCode.Error_HardwareIntegrationFailure)
                {
                    return context.Resources.GetString(Resource.String.Err_HW_Integration_Fail);
                }
                if(errorCode == EAException.EAErrorCode.ErrorConnectionFailed || errorCode == EAException.EAErrorCode.Error_Could_Not_Connect)
                {
                    return context.Resources.GetString(Resource.String.Err_Connection_fail);
                }
                if(errorCode == EAException.EAErrorCode.Error_InvalidServerResponse)
                {
                    return context.Resources.GetString(Resource.String.Err_Response_Invalid);
                }
                if(errorCode == EAException.EAErrorCode.Error_ManualCardNotSupported)
                {
                    return context.Resources.GetString(Resource.String.Err_Manual_Card_not_Supported);
                }
                if(errorCode == EAException.EAErrorCode.Error_CardTypeNotSupported)
                {
                    return context.Resources.GetString(Resource.String.Error_Card_Type_Not_Supported) ;
                }
                if(errorCode == EAException.EAErrorCode.Error_EMVDeniedByIssuerOrCard)
                {
                    return context.Resources.GetString(Resource.String.Error_EMV_Denied_By_Issuer_Or_Card);
                }
                if(errorCode == EAException.EAErrorCode.Error_WrongPINOrCardRemoved)
                {
                    return context.Resources.GetString(Resource.String.Err_Wrong_Pin);
                }
                if(errorCode == EAException.EAErrorCode.Error_EMVRemoveAppAndReTap)
                {
                    return context.Resources.GetString(Resource.String.Err_EMV_Remove_And_ReTap);
                }
                if(errorCode == EAException.EAErrorCode.Error_WrongCredentials)
                {
                    return context.Resources.GetString(Resource.String.Status_Wrong_Credentials);
                }
                return context.Resources.GetString(Resource.String.Failure_Sys);
            }
            if(ex is EFTException)
            {
                EFTException.EFTErrorCode errorCode = ((EFTException)ex).ErrorCode;
                // EFT codes use a switch. Unlisted codes, and any exception type not matched above
                // (the else branch), give the generic failure string.
                switch(errorCode)
                {
                    case EFTException.EFTErrorCode.EnterPresentCard:
                        {
                            return context.Resources.GetString(Resource.String.Err_Overlay_Present_Card);
                        };
                    case EFTException.EFTErrorCode.Declined:
                        {
                            return context.Resources.GetString(Resource.String.Err_Overlay_Transaction_Declined);
                        };
                    case EFTException.EFTErrorCode.UnknownCard:
                        {
                            return context.Resources.GetString(Resource.String.Err_Overlay_Unknown_Card);
                        };
                    case EFTException.EFTErrorCode.TerminalBusy:
                        {
                            return context.Resources.GetString(Resource.String.Err_Overlay_Terminal_Busy);
                        };
                    case EFTException.EFTErrorCode.Refused:
                        {
                            return context.Resources.GetString(Resource.String.Err_Overlay_Transaction_Refused);
                        };
                    case EFTException.EFTErrorCode.Error_WrongCredentials:
                    {
                        return context.Resources.GetString(Resource.String.Status_Wrong_Credentials);
                    };
                    default:
                        {
                            return context.Resources.GetString(Resource.String.Failure_Sys);
                        };
                }
            }
            else
            {
                return context.Resources.GetString(Resource.String.Failure_Sys);
            }
        }

        /// <summary>
        /// Maps validation codes to prompt strings. NullError and unlisted codes both give
        /// Failure_Sys, and every branch assigns msg, so the initial empty value is never returned.
        /// </summary>
        private static string GetUIErrorMessage(Context context, UIErrorMsgCode errorCode)
        {
            string msg = string.Empty;
            switch(errorCode)
            {
                case UIErrorMsgCode.MaximumLoginAttempt:
                    msg = context.Resources.GetString(Resource.String.login_failed);
                    break;
                case UIErrorMsgCode.NoMatchFoundforSearchItem:
                    msg = context.Resources.GetString(Resource.String.no_items);
                    break;
                case UIErrorMsgCode.NullError:
                    msg = context.Resources.GetString(Resource.String.Failure_Sys);
                    break;
                case UIErrorMsgCode.EmptyUsername:
                    msg = context.Resources.GetString(Resource.String.enter_username);
                    break;
                case UIErrorMsgCode.OpenSales:
                    msg = context.Resources.GetString(Resource.String.open_sales);
                    break;
                case UIErrorMsgCode.EmptyPassword:
                    msg = context.Resources.GetString(Resource.String.enter_password);
                    break;
                case UIErrorMsgCode.NoQuantity:
                    msg = context.Resources.GetString(Resource.String.enter_qty);
                    break;
                case UIErrorMsgCode.InvalidQuantity:
                    msg = context.Resources.GetString(Resource.String.enter_proper_qty);
                    break;
                case UIErrorMsgCode.InvalidSearchString:
                    msg = context.Resources.GetString(Resource.String.Invalid_search_string);
                    break;
                case UIErrorMsgCode.InvalidInput:
                    msg = context.Resources.GetString(Resource.String.Invalid_input);
                    break;
                case UIErrorMsgCode.ShortcutNotAssigned:
                    msg = context.Resources.GetString(Resource.String.Shortcut_notassigned);
                    break;
                case UIErrorMsgCode.InvalidShortcut:
                    msg = context.Resources.GetString(Resource.String.Invalid_shortcut);
                    break;
                case UIErrorMsgCode.ProfileNotSet:
                    msg = context.Resources.GetString(Resource.String.Profile_not_set);
                    break;
                case UIErrorMsgCode.ItemAdditionError:
                    msg = context.Resources.GetString(Resource.String.Error_item_addition);
                    break;
                default:
                    msg = context.Resources.GetString(Resource.String.Failure_Sys);
                    break;
            }
            return msg;
        }

        /// <summary>
        /// DBfileMaximumsizeexceeded, InternalError and UnknowError share the generic Failure_Sys
        /// text with the default case.
        /// </summary>
        private static string GetSQLStatusCodeMessage(Context context, SQLStatusCode statusCode)
        {
            string msg = string.Empty;
            switch(statusCode)
            {
                case SQLStatusCode.ConnectionclosedbyRemoteHost:
                    msg = context.Resources.GetString(Resource.String.Serv_Conn_Error);
                    break;
                case SQLStatusCode.ImportSchemaError:
                    msg = context.Resources.GetString(Resource.String.Imp_Error);
                    break;
                case SQLStatusCode.Insufficient_Execution_Permissions:
                    msg = context.Resources.GetString(Resource.String.Insufficient_Execution_Permissions);
                    break;
                case SQLStatusCode.DBfileMaximumsizeexceeded:
                    msg = context.Resources.GetString(Resource.String.Failure_Sys);
                    break;
                case SQLStatusCode.CannotAccessFileError:
                    msg = context.Resources.GetString(Resource.String.Cannot_Access_File_Error);
                    break;
                case SQLStatusCode.PasswordNotMatchingDescriptionError:
                    msg = context.Resources.GetString(Resource.String.Password_not_matching_description_error);
                    break;
                case SQLStatusCode.CorruptDatabase:
                    msg = context.Resources.GetString(Resource.String.Corrupted_Database);
                    break;
                case SQLStatusCode.InternalError:
                    msg = context.Resources.GetString(Resource.String.Failure_Sys);
                    break;
                case SQLStatusCode.UnknowError:
                    msg = context.Resources.GetString(Resource.String.Failure_Sys);
                    break;
                case SQLStatusCode.DatebaseFileIsreadOnly:
                    msg = context.Resources.GetString(Resource.String.DatebaseFile_is_readOnly);
                    break;
                case SQLStatusCode.TableDropError:
                    msg = context.Resources.GetString(Resource.String.Tab_Drop_Err);
                    break;
                case SQLStatusCode.Datatypenolongersupported:
                    msg = context.Resources.GetString(Resource.String.Data_type_no_longer_su);
                    break;
                case SQLStatusCode.ConnectionStringNotSet:
                    msg = context.Resources.GetString(Resource.String.Conn_Str_Not_Set);
                    break;
                // UnableToOpenConnection is shown with the network-authorization message rather
                // than a connection message.
                case SQLStatusCode.UnableToOpenConnection:
                    msg = context.Resources.GetString(Resource.String.Improper_Network_Authorization);
                    break;
                default:
                    msg = context.Resources.GetString(Resource.String.Failure_Sys);
                    break;
            }
            return msg;
        }
    }
}
