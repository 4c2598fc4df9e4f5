/*
 * Groups PLU menu items into pages by PageId and hands a ViewPager one PluMenuItemFragment per
 * page. As a state adapter it may destroy page fragments, and GetItem rebuilds them from the
 * stored pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidX.ViewPager.Widget;
using static Android.App.ActionBar;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using Android.Runtime;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using AndroidX.Fragment.App;
using LSRetail.Omni.Domain.DataModel.Pos.SalesEntries;
using LSRetail.Omni.Domain.DataModel.Pos.Items.Enums;

namespace Presentation.Activities.PluMenu
{
    public class PluMenuPagerAdapter : FragmentStatePagerAdapter
    {
        private List<PluMenuPage> pages;
        /// <summary>
        /// Constructor the runtime uses to wrap an existing Java object; it builds no pages.
        /// </summary>
        public PluMenuPagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public PluMenuPagerAdapter(FragmentManager fm, List<PLUMenuRetailItem> items) : base(fm)
        {
            this.pages = new List<PluMenuPage>();

            
            // Sorting makes equal PageIds adjacent, so a new page starts whenever the PageId
            // changes. For example, PageIds 2,1,2 become 1,2,2 and give two pages; gaps between
            // PageIds create no empty pages.
            foreach (var item in items.OrderBy(x=>x.PageId).ToList())
            {
                // Each page receives its first item right after it is added, so Items[0] always
                // exists when compared here.
                if(this.pages.Count == 0 || this.pages[this.pages.Count-1].Items[0].PageId != item.PageId)
                {
                    this.pages.Add(new PluMenuPage() { });
                }

                this.pages[this.pages.Count-1].Items.Add(item);
                
            }
        }

        public override int Count
        {
            get { return pages.Count; }
        }

        public override AndroidX.Fragment.App.Fragment GetItem(int position)
        {
            return PluMenuItemFragment.NewInstance(this.pages[position]);
        }
    }

    /// <summary>
    /// One pager page holding the items that share a PageId, starting with an empty list.
    /// </summary>
    public class PluMenuPage
    {
        public List<PLUMenuRetailItem> Items { get; set; }

        public PluMenuPage()
        {
            Items = new List<PLUMenuRetailItem>();
        }
    }
}
