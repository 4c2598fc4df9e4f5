// Stands in for the LS Commerce Service client's customer calls.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.Services.Pos.Customers;
using LSRetail.Omni.Infrastructure.Data.OmniService.Pos;
using LSRetail.Omni.Infrastructure.Data.OmniService.Pos.Services;

namespace LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.Customers
{
    public class CustomerRepository : ICustomerRepository
    {
        /// <summary>
        /// Searches in-memory BackOffice records on a worker thread instead of sending a request to
        /// the Commerce Service.
        /// </summary>
        public Task<List<Customer>> CustomerSearchAsync(CustomerSearchType searchType, string search, int maxNumberOfRowsReturned)
        {
            return Task.Run(() => BackOffice.FindCustomers(searchType.ToString(), search, maxNumberOfRowsReturned).Select(BackOffice.ToCustomer).ToList());
        }

        // null when there is no such customer.
        public Task<Customer> CustomerGetByIdAsync(string customerId)
        {
            return Task.Run(() =>
            {
                DataCustomer customer = BackOffice.CustomerById(customerId);
                return customer == null ? null : BackOffice.ToCustomer(customer);
            });
        }
    }
}
