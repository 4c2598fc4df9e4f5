/*
 * Hosts CustomerSearchFragment with an up button that behaves like back.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Presentation.Activities.Base;
using Presentation.Utils;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;

namespace Presentation.Activities.CustomerSearch
{
    [Activity(
        Label = "@string/CustomerSearchTitle",
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize
        )]
    public class CustomerSearchActivity : PosActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            HasConnectionBanner = true;
            base.OnCreate(bundle);
            
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            
            // Only add the fragment on a fresh start; on recreation the fragment manager restores
            // the one already attached, so adding another would stack a duplicate.
            if (bundle == null)
            {
                FragmentTransaction trx = this.SupportFragmentManager.BeginTransaction();
                trx.Replace(ContentId, CustomerSearchFragment.NewInstance());
                trx.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Up is routed through OnBackPressed and consumed by returning true, so the base
            // handler never sees it.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
