// Stand-in for the LS Pay Demo terminal: a payment terminal without hardware. It connects on request,
// approves purchases and voids and accepts refunds (Pending, as the app's RefundService expects) for
// the amount asked, with an authorisation code, a masked demo card and customer/merchant receipts
// built from the request. Its answers are kept in order in a journal in the app's data folder, as a
// terminal keeps its own when the app restarts; asked for a transaction, it answers with the latest one,
// so a lost payment can be recovered.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using LSPay.Domain;
using LSPay.Domain.EFT;
using LSPay.Domain.ExternalAccessoryManagement;
using Plugin.Settings;

namespace LSPay.Demo
{
    public class DemoTerminal : IEAManagement, IPairOnTerminal, IPrinter
    {
        private ILogService logService;
        private ConnectionStatus status = ConnectionStatus.Unknown;
        private readonly DemoPed ped;

        public event Action<ConnectionStatus> ConnectionStatusChanged;
        public event Action<string> PairingCodeCreated;

        public DemoTerminal()
        {
            ped = new DemoPed(this);
        }

        public void SetLogService(ILogService logService)
        {
            this.logService = logService;
        }

        public IEASettingsService GetSettingsService()
        {
            return new DemoSettings();
        }

        public IEFT GetEFT()
        {
            return ped;
        }

        public Task InitAsync()
        {
            status = ConnectionStatus.Connected;
            Log(LoggingLevel.Debug, "Demo terminal connected");
            ConnectionStatusChanged?.Invoke(status);
            return Task.CompletedTask;
        }

        public Task<ConnectionStatus> GetConnectionStatusAsync()
        {
            return Task.FromResult(status);
        }

        public Task TerminateAsync()
        {
            status = ConnectionStatus.None;
            Log(LoggingLevel.Debug, "Demo terminal disconnected");
            return Task.CompletedTask;
        }

        public Task<bool> PairDeviceAsync()
        {
            string code = Random.Shared.Next(100000, 1000000).ToString(CultureInfo.InvariantCulture);
            PairingCodeCreated?.Invoke("Pairing code " + code + " accepted by the demo terminal");
            return Task.FromResult(true);
        }

        public Task<bool> UnpairDeviceAsync()
        {
            PairingCodeCreated?.Invoke("Demo terminal unpaired");
            return Task.FromResult(true);
        }

        internal async Task EnsureConnectedAsync()
        {
            if (status != ConnectionStatus.Connected)
            {
                await InitAsync();
            }
        }

        internal void Log(LoggingLevel level, string message)
        {
            try
            {
                logService?.Log(DateTime.Now, level, message);
            }
            catch (Exception)
            {
                // the app's log store is not the terminal's concern
            }
        }
    }

    public class DemoPed : IPED, IGetTransaction
    {
        private static readonly (TenderType Type, string LastDigits)[] cards =
        {
            (TenderType.Visa, "0119"),
            (TenderType.MasterCard, "4444"),
            (TenderType.Maestro, "0235")
        };

        private static readonly object journalSync = new object();
        private static int sequence;

        private readonly DemoTerminal terminal;

        public DemoPed(DemoTerminal terminal)
        {
            this.terminal = terminal;
        }

        public async Task<TransactionResponse> PurchaseAsync(PurchaseRequest request)
        {
            await terminal.EnsureConnectedAsync();
            var card = cards[(sequence % cards.Length)];
            return Answer(TransactionType.Purchase, AuthorizationStatus.Approved, request.AmountBreakdown, request.TransactionId,
                NewEftId(), card.Type, "************" + card.LastDigits);
        }

        public async Task<TransactionResponse> RefundAsync(RefundRequest request)
        {
            await terminal.EnsureConnectedAsync();
            var card = cards[(sequence % cards.Length)];
            return Answer(TransactionType.Refund, AuthorizationStatus.Pending, request.AmountBreakdown, request.TransactionId,
                NewEftId(), card.Type, "************" + card.LastDigits);
        }

        public async Task<TransactionResponse> VoidAsync(VoidRequest request)
        {
            await terminal.EnsureConnectedAsync();
            return Answer(TransactionType.Void, AuthorizationStatus.Approved, request.AmountBreakdown, request.TransactionId,
                request.OriginalIds.EFTTransactionId, request.TenderType, request.CardDetails.CardNumber);
        }

        public Task<TransactionResponse> GetTransactionAsync(TransactionIdentification id)
        {
            lock (journalSync)
            {
                string last = File.Exists(JournalPath) ? File.ReadLines(JournalPath).LastOrDefault() : null;
                return Task.FromResult(last == null ? null : JsonSerializer.Deserialize<TransactionResponse>(last));
            }
        }

        // One answer a line, oldest first.
        private static string JournalPath => Path.Combine(Android.App.Application.Context.FilesDir.AbsolutePath, "DemoTerminalJournal.jsonl");

        private static string NewEftId()
        {
            return "DEMO" + DateTime.Now.ToString("yyMMddHHmmss", CultureInfo.InvariantCulture)
                + Interlocked.Increment(ref sequence).ToString("D4", CultureInfo.InvariantCulture);
        }

        private TransactionResponse Answer(TransactionType type, AuthorizationStatus status, AmountBreakdown amounts, string transactionId,
            string eftTransactionId, TenderType cardType, string cardNumber)
        {
            amounts = amounts ?? new AmountBreakdown();
            string authCode = Random.Shared.Next(100000, 1000000).ToString(CultureInfo.InvariantCulture);
            var response = new TransactionResponse
            {
                AmountBreakdown = amounts,
                TenderType = cardType,
                AuthorizationStatus = status,
                EftMessage = (status == AuthorizationStatus.Pending ? "Accepted" : "Approved") + ", authorisation code " + authCode,
                CardDetails = new CardDetails { CardNumber = cardNumber },
                VerificationMethod = EFTVerificationMethod.ChipAndPin,
                TransactionType = type,
                Ids = new TransactionIdentification { EFTTransactionId = eftTransactionId, TransactionId = transactionId }
            };
            response.CustomerReceipt = BuildReceipt(response, authCode, "CUSTOMER COPY");
            response.MerchantReceipt = BuildReceipt(response, authCode, "MERCHANT COPY");

            lock (journalSync)
            {
                File.AppendAllText(JournalPath, JsonSerializer.Serialize(response) + Environment.NewLine);
            }
            terminal.Log(LoggingLevel.Debug, $"Demo terminal {type} {status} {Money(amounts.TotalAmount, amounts)} ref {eftTransactionId}");
            return response;
        }

        private static Receipt BuildReceipt(TransactionResponse response, string authCode, string copy)
        {
            AmountBreakdown amounts = response.AmountBreakdown;
            var receipt = new Receipt();
            void Add(string text, TextSize size = TextSize.Normal, TextWeight weight = TextWeight.Normal)
            {
                receipt.Lines.Add(new ReceiptLine { Line = text, TextSize = size, TextWeight = weight });
            }

            Add("DEMO PAYMENT TERMINAL", TextSize.Large, TextWeight.Bold);
            Add(DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture));
            Add(response.TransactionType.ToString().ToUpperInvariant(), TextSize.Normal, TextWeight.Bold);
            Add(response.TenderType + " " + response.CardDetails.CardNumber);
            Add("AUTH CODE: " + authCode);
            Add("REF: " + response.Ids.EFTTransactionId);
            if (amounts.CashbackAmount > 0)
            {
                Add(Row("PURCHASE", Money(amounts.TotalAmount - amounts.CashbackAmount, amounts)));
                Add(Row("CASHBACK", Money(amounts.CashbackAmount, amounts)));
            }
            Add(Row("TOTAL", Money(amounts.TotalAmount, amounts)), TextSize.Normal, TextWeight.Bold);
            Add(response.AuthorizationStatus == AuthorizationStatus.Pending ? "ACCEPTED" : "APPROVED", TextSize.Normal, TextWeight.Bold);
            Add("PIN VERIFIED");
            Add(copy, TextSize.Small);
            return receipt;
        }

        private static string Row(string label, string value)
        {
            return label.PadRight(Math.Max(label.Length + 1, 32 - value.Length)) + value;
        }

        private static string Money(decimal amount, AmountBreakdown amounts)
        {
            return (amounts.CurrencyCode?.Code + " " + amount.ToString("0.00", CultureInfo.InvariantCulture)).Trim();
        }
    }

    public class DemoSettings : IEASettingsService
    {
        private const string KeyPrefix = "LSPay.Demo.";

        public List<Setting> GetAllSettings()
        {
            return new List<Setting>
            {
                new Setting { Key = SettingType.TerminalId, Description = "Terminal ID", Type = DataType.String, Value = Get(SettingType.TerminalId, "DEMO0001") },
                new Setting { Key = SettingType.IpAddress, Description = "Terminal IP address", Type = DataType.String, Value = Get(SettingType.IpAddress, "127.0.0.1") },
                new Setting { Key = SettingType.Port, Description = "Terminal port", Type = DataType.Int, Value = int.Parse(Get(SettingType.Port, "8443"), CultureInfo.InvariantCulture) },
                new Setting { Key = SettingType.Password, Description = "Terminal password", Type = DataType.String, Value = Get(SettingType.Password, string.Empty), SensitiveData = true },
                new Setting { Key = SettingType.PrintOnTerminal, Description = "Print receipts on the terminal", Type = DataType.Bool, Value = Get(SettingType.PrintOnTerminal, "False") == bool.TrueString },
                new Setting { Key = SettingType.SoftwareVersion, Description = "Terminal software", Type = DataType.String, Value = "Demo 1.0", IsReadOnly = true }
            };
        }

        public void UpdateValue(SettingType key, object value)
        {
            string text = Convert.ToString(value, CultureInfo.InvariantCulture)?.Trim() ?? string.Empty;
            switch (key)
            {
                case SettingType.TerminalId:
                    if (text.Length == 0)
                        throw new ArgumentException("Terminal ID is required");
                    break;
                case SettingType.IpAddress:
                    if (!IPAddress.TryParse(text, out _))
                        throw new ArgumentException("Not an IP address");
                    break;
                case SettingType.Port:
                    if (!int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out int port) || port < 1 || port > 65535)
                        throw new ArgumentException("Not a port number");
                    break;
                case SettingType.Password:
                    break;
                case SettingType.PrintOnTerminal:
                    text = bool.Parse(text).ToString();
                    break;
                default:
                    throw new ArgumentException("Setting is read-only");
            }
            CrossSettings.Current.AddOrUpdateValue(KeyPrefix + key, text);
        }

        private static string Get(SettingType key, string defaultValue)
        {
            return CrossSettings.Current.GetValueOrDefault(KeyPrefix + key, defaultValue);
        }
    }
}
