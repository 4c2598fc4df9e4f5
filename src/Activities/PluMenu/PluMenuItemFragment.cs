/*
 * Shows one page of a PLU menu as up to nine slots. Each item's PageIndex, from 1 to 9, chooses
 * which image, button and text view in the layout it fills. A slot is drawn and made clickable
 * only when its item has at least one image. A tap maps the button id back to a PageIndex, takes
 * the first item with that index, and adds one unit of it to the retail transaction through
 * TransactionModel. The page is kept both in a field and as JSON in Arguments, so it can be
 * rebuilt when the framework recreates the fragment without NewInstance.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using LSRetail.Omni.Domain.DataModel.Pos.TenderTypes;
using LSRetail.Omni.GUIExtensions.Android.Dialog;
using LSRetail.Omni.Infrastructure.Data.OmniService.Pos;
using Presentation.Activities.Base;
using Presentation.Models;
using Presentation.Utils;
using System.Linq;
using ImageView = Android.Widget.ImageView;

namespace Presentation.Activities.PluMenu
{
    public class PluMenuItemFragment : PosFragment, Android.Views.View.IOnClickListener
    {

        /// <summary>
        /// Set directly by NewInstance. It is null after the framework recreates the fragment,
        /// until OnCreateView restores it from Arguments.
        /// </summary>
        PluMenuPage pluMenuPage;
        /// <summary>
        /// Created only in OnCreateView. Clicks depend on it, and the buttons only get listeners
        /// there as well.
        /// </summary>
        TransactionModel transactionModel;

        public static PluMenuItemFragment NewInstance(PluMenuPage page)
        {
            var f = new PluMenuItemFragment();
            f.pluMenuPage = page;
            f.Arguments = new Bundle();
            // The serialized copy survives recreation through the default constructor, when the
            // field above would be empty.
            f.Arguments.PutString("PluMenuPage", new GenericJsonConverter<PluMenuPage>().SerializeItem(page));
            return f;
        }

        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            transactionModel = new TransactionModel(Activity, null);
            // A null field means the fragment was recreated, so the page is read back from the
            // JSON argument.
            if (pluMenuPage == null)
            {
                pluMenuPage = new GenericJsonConverter<PluMenuPage>().DeserializeItem(Arguments.GetString("PluMenuPage"));
            }
            var view = Utils.Utils.ViewUtils.Inflate(inflater, Resource.Layout.pluMenuItemFragment, null);

            // An item whose PageIndex is outside 1 to 9 leaves all three views null and is skipped
            // by the check below. If two items share an index, both fill the same slot and the
            // later one overwrites its image and text. OnClick, however, picks the first of them
            // with FirstOrDefault.
            foreach (var item in pluMenuPage.Items)
            {
                ImageView image = null;
                View button = null;
                TextView textView = null;

                if (item.PageIndex == 1)
                {
                    image = view.FindViewById<ImageView>(Resource.Id.img1);
                    button = view.FindViewById<View>(Resource.Id.btn1);
                    textView = view.FindViewById<TextView>(Resource.Id.item1);
                }
                else if (item.PageIndex == 2)
                {
                    image = view.FindViewById<ImageView>(Resource.Id.img2);
                    button = view.FindViewById<View>(Resource.Id.btn2);
                    textView = view.FindViewById<TextView>(Resource.Id.item2);
                }
                else if (item.PageIndex == 3)
                {
                    image = view.FindViewById<ImageView>(Resource.Id.img3);
                    button = view.FindViewById<View>(Resource.Id.btn3);
                    textView = view.FindViewById<TextView>(Resource.Id.item3);
                }
                else if (item.PageIndex == 4)
                {
                    image = view.FindViewById<ImageView>(Resource.Id.img4);
                    button = view.FindViewById<View>(Resource.Id.btn4);
                    textView = view.FindViewById<TextView>(Resource.Id.item4);
                }
                else if (item.PageIndex == 5)
                {
                    image = view.FindViewById<ImageView>(Resource.Id.img5);
                    button = view.FindViewById<View>(Resource.Id.btn5);
                    textView = view.FindViewById<TextView>(Resource.Id.item5);
                }
                else if (item.PageIndex == 6)
                {
                    image = view.FindViewById<ImageView>(Resource.Id.img6);
                    button = view.FindViewById<View>(Resource.Id.btn6);
                    textView = view.FindViewById<TextView>(Resource.Id.item6);
                }
                else if (item.PageIndex == 7)
                {
                    image = view.FindViewById<ImageView>(Resource.Id.img7);
                    button = view.FindViewById<View>(Resource.Id.btn7);
                    textView = view.FindViewById<TextView>(Resource.Id.item7);
                }
                else if (item.PageIndex == 8)
                {
                    image = view.FindViewById<ImageView>(Resource.Id.img8);
                    button = view.FindViewById<View>(Resource.Id.btn8);
                    textView = view.FindViewById<TextView>(Resource.Id.item8);
                }
                else if (item.PageIndex == 9)
                {
                    image = view.FindViewById<ImageView>(Resource.Id.img9);
                    button = view.FindViewById<View>(Resource.Id.btn9);
                    textView = view.FindViewById<TextView>(Resource.Id.item9);
                }

                // A slot whose item has no image gets no listener and no description, so it stays
                // inert. Only the first image is shown.
                if (image != null && item.Item != null && item.Item.Images != null && item.Item.Images.Count > 0)
                {
                    image.SetImageBitmap(Utils.Utils.ImageUtils.DecodeImage(item.Item.Images[0].Image, true));
                    button.SetOnClickListener(this);
                    // The layout may lack a text view for a slot, so the description is set only
                    // when one was found.
                    if (textView != null)
                    {
                        textView.Text = item.Item.Description;
                    }
                }
            }

            return view;
        }

        /// <summary>
        /// For example, tapping btn3 looks up the first item with PageIndex 3 and adds its Item
        /// with quantity 1. Any other view id leaves item null, so nothing is added.
        /// </summary>
        public void OnClick(View v)
        {
            PLUMenuRetailItem item = null;
            switch (v.Id)
            {
                case Resource.Id.btn1:
                    item = pluMenuPage.Items.FirstOrDefault(x => x.PageIndex == 1);
                    break;
                case Resource.Id.btn2:
                    item = pluMenuPage.Items.FirstOrDefault(x => x.PageIndex == 2);
                    break;
                case Resource.Id.btn3:
                    item = pluMenuPage.Items.FirstOrDefault(x => x.PageIndex == 3);
                    break;
                case Resource.Id.btn4:
                    item = pluMenuPage.Items.FirstOrDefault(x => x.PageIndex == 4);
                    break;
                case Resource.Id.btn5:
                    item = pluMenuPage.Items.FirstOrDefault(x => x.PageIndex == 5);
                    break;
                case Resource.Id.btn6:
                    item = pluMenuPage.Items.FirstOrDefault(x => x.PageIndex == 6);
                    break;
                case Resource.Id.btn7:
                    item = pluMenuPage.Items.FirstOrDefault(x => x.PageIndex == 7);
                    break;
                case Resource.Id.btn8:
                    item = pluMenuPage.Items.FirstOrDefault(x => x.PageIndex == 8);
                    break;
                case Resource.Id.btn9:
                    item = pluMenuPage.Items.FirstOrDefault(x => x.PageIndex == 9);
                    break;
            }

            if (item != null)
            {
                // Each tap makes one call with quantity 1, so repeated taps call it repeatedly.
                transactionModel.AddItemToRetailTransaction(item.Item, 1);
            }
        }
    }
}
