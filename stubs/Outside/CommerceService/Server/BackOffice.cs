// Stands in for the back office (LS Central behind the LS Commerce Service) that the service client talks to:
// an in-process one, seeded from CommerceService/data.json beside the library and keeping what the POS
// posts (sales, suspended sales, new contacts, terminal registrations) for the life of the process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.App;
using Android.Content;
using Android.Net;
using LSRetail.Omni.Domain.DataModel.Base;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members;

namespace LSRetail.Omni.Infrastructure.Data.OmniService.Pos.Services
{
    internal static partial class BackOffice
    {
        public const string DataFileName = "data.json";
        public const string OfferDiscount = "Discount";
        public const string OfferMember = "Member";
        public const string OfferCoupon = "Coupon";

        // Guards every piece of state below; the app calls from the UI thread, timers and Task.Run.
        public static readonly object Sync = new object();
        private static DataFile data;
        private static readonly Dictionary<string, string> registrations = new Dictionary<string, string>();

        public static DataFile Data
        {
            get
            {
                lock (Sync)
                {
                    if (data == null)
                    {
                        string path = Path.Combine(AppContext.BaseDirectory, "CommerceService", DataFileName);
                        data = JsonSerializer.Deserialize<DataFile>(File.ReadAllText(path), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
                        LoadSales(data);
                    }
                    return data;
                }
            }
        }

        // The back office is out of reach when the device has no network (the host's connectivity).
        public static void CheckOnline()
        {
            bool online = true;
            try
            {
                var manager = Application.Context?.GetSystemService(Context.ConnectivityService) as ConnectivityManager;
                if (manager != null)
                    online = manager.ActiveNetworkInfo?.IsConnectedOrConnecting ?? false;
            }
            catch (Exception)
            {
                online = true;
            }
            if (!online)
                throw Failure(StatusCode.ErrorConnectionFailed, "Could not connect to the LS Commerce Service");
        }

        public static LSOmniException Failure(StatusCode code, string message)
        {
            return new LSOmniException(code, message);
        }

        // The terminal (in the store, when one is given); the service refuses unknown ones.
        public static DataTerminal FindTerminal(string storeId, string terminalId)
        {
            DataTerminal terminal = Data.Terminals.FirstOrDefault(x => x.Id == terminalId && (string.IsNullOrEmpty(storeId) || x.StoreId == storeId));
            if (terminal == null)
                throw Failure(StatusCode.POSTerminalNotExistRetailException, "Terminal " + terminalId + " does not exist in store " + storeId);
            return terminal;
        }

        // The member's record, found by the card the POS knows it by.
        public static DataContact ContactOf(MemberContact member)
        {
            string cardId = member?.Cards?.FirstOrDefault()?.Id;
            return cardId == null ? null : Data.Contacts.FirstOrDefault(x => x.CardId == cardId);
        }

        public static void Register(string terminalId, string uniqueDeviceId)
        {
            CheckOnline();
            lock (Sync)
            {
                FindTerminal(null, terminalId);
                registrations[uniqueDeviceId ?? string.Empty] = terminalId;
            }
        }
    }
}
