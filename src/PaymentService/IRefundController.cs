/*
 * Declares the refund-side payment actions: printing receipts, voiding, error handling and
 * transaction status checks.
 */
using System;
using System.Threading.Tasks;
using LSRetail.Omni.Domain.DataModel.Pos.Payments;

namespace PaymentService
{
    public interface IRefundController
    {
        Task PrintReceipts(AuthorizationStatus authorizationStatus);
        void Void(string eftTransactionId);
        Task HandleError(Exception exception);
        void CheckTransactionStatus();
    }
}
