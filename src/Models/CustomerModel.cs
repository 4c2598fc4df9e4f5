/*
 * Searches customers and fetches one by id through a CustomerService backed by CustomerRepository,
 * showing a progress dialog during each call. On any failure the exception goes to
 * HandleUIExceptionAsync, which logs it and shows the mapped message, and the method returns null.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.Services.Pos.Customers;
using LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.Customers;
using Presentation.Dialogs;

namespace Presentation.Models
{
    public class CustomerModel : BaseModel
    {
        private CustomerService service;

        public CustomerModel(Context context) : base(context)
        {
            service = new CustomerService(new CustomerRepository());
        }

        public async Task<List<Customer>> CustomerSearch(string searchString, CustomerSearchType searchType)
        {
            List<Customer> customers = null;

            // The progress dialog is closed only after HandleUIExceptionAsync completes, so on
            // failure it stays open behind the error dialog until the user closes that.
            PosProgressDialog dialog = new PosProgressDialog(Context);
            dialog.SetMessage(Context.Resources.GetString(Resource.String.search_customer));
            dialog.Show();

            try
            {
                // The number of results is capped at CustomerService.DefaultMaxResults.
                customers = await service.CustomerSearchAsync(searchType, searchString, CustomerService.DefaultMaxResults);
            }
            catch (System.Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
            dialog.Dismiss();

            return customers;
        }

        public async Task<Customer> CustomerGetById(string customerId)
        {
            Customer customer = null;

            PosProgressDialog dialog = new PosProgressDialog(Context);
            dialog.SetMessage(Context.Resources.GetString(Resource.String.get_customer));
            dialog.Show();

            try
            {
                customer = await service.CustomerGetByIdAsync(customerId);
            }
            catch (System.Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
            dialog.Dismiss();

            return customer;
        }

    }
}
