/*
 * Declares the purchase-side payment actions: printing receipts, recovering, voiding, signature
 * entry and status checks.
 */
using LSRetail.Omni.Domain.DataModel.Pos.Payments;
using System.Threading.Tasks;

namespace PaymentService
{
    public interface IPurchaseController
    {
        Task PrintReceipts(AuthorizationStatus authorizationStatus);
        Task RecoverTransaction();
        void Void(string eftTransactionId);
        void SignatureScreen();
        void CheckTransactionStatus();
    }
}
