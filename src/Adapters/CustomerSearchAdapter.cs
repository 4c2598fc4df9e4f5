/*
 * Shows customers as list rows, with the name as title and a detail line built from e-mail and
 * phone number; a click hands the customer to the listener given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LSRetail.Omni.Domain.DataModel.Base.Retail;

namespace Presentation.Adapters
{
    public class CustomerSearchAdapter : ListItemAdapter<Customer>
    {
        public CustomerSearchAdapter(Action<Customer> itemClickedListener) : base(itemClickedListener)
        {
        }

        public void SetItems(List<Customer> items)
        {
            SetListItems(items);
        }

        protected override string GetTitle(Customer item)
        {
            return item.Name;
        }

        protected override string GetDetail(Customer item)
        {
            // Null or empty parts are dropped before joining, so a customer with only a phone
            // number shows just that number, and one with neither shows an empty line.
            return string.Join(" - ", new[] { item.Email, item.Address?.PhoneNumber }.Where(x => !string.IsNullOrEmpty(x)));
        }
    }
}
