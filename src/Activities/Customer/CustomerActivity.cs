/*
 * Hosts CustomerFragment, which shows the customer on the current transaction, with an up button
 * that behaves like back.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Presentation.Activities.Base;
using Presentation.Utils;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;

namespace Presentation.Activities.Customer
{
    [Activity(
        Label = "@string/CustomerTitle",
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize
        )]
    public class CustomerActivity : PosActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            HasConnectionBanner = true;
            base.OnCreate(bundle);
            
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            
            // Only add the fragment on a fresh start; on recreation the fragment manager restores
            // the one already there.
            if (bundle == null)
            {
                FragmentTransaction trx = this.SupportFragmentManager.BeginTransaction();
                trx.Replace(ContentId, CustomerFragment.NewInstance());
                trx.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Up is routed through OnBackPressed and consumed by returning true, so no result is
            // set here, unlike the cash-back screen.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
