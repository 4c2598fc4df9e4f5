/*
 * Shows how much cash back is owed on the current transaction and closes the hosting activity with
 * Result.Ok when the finish button is pressed.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using Presentation.Activities.Base;
using Presentation.Models;
using Presentation.Utils;
using static Presentation.Utils.Utils;

namespace Presentation.Activities.CashBack
{
    public class CashBackFragment : PosFragment,
        View.IOnClickListener
    {
        private TransactionModel transactionModel;

        public static CashBackFragment NewInstance()
        {
            return new CashBackFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            transactionModel = new TransactionModel(Activity);

            var cashBackPayment = this.transactionModel.CashBack(AppData.Transaction);
            // The cash-back payment amount is shown as its absolute value in the same currency, so
            // -5.00 displays as 5.00.
            var amount = new Money(Math.Abs(cashBackPayment.Amount.Value), cashBackPayment.Amount.Currency);

            var view = ViewUtils.Inflate(inflater, Resource.Layout.cash_back);
            view.FindViewById<TextView>(Resource.Id.cash_back_amount).Text = amount.RoundForDisplay(true, DecimalUtils.GetDecimalFormat(Activity));
            view.FindViewById(Resource.Id.finishCashback).SetOnClickListener(this);

            return view;
        }

        public void OnClick(View v)
        {
            // Result.Ok goes back to whatever started the hosting activity, the same result its up
            // button gives.
            if (v.Id == Resource.Id.finishCashback)
            {
                Activity.SetResult(Android.App.Result.Ok);
                Activity.Finish();
            }
        }
    }
}
