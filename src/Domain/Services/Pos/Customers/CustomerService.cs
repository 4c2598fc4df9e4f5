/*
 * Wraps a customer repository so callers get normalized searches: blank text returns an empty list
 * without a repository call, a non-positive row limit falls back to a default, and a null result
 * from the repository becomes an empty list. Lookups by id pass straight through.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LSRetail.Omni.Domain.DataModel.Base.Retail;

namespace LSRetail.Omni.Domain.Services.Pos.Customers
{
    public interface ICustomerRepository
    {
        Task<List<Customer>> CustomerSearchAsync(CustomerSearchType searchType, string search, int maxNumberOfRowsReturned);
        Task<Customer> CustomerGetByIdAsync(string customerId);
    }

    public class CustomerService
    {
        /// <summary>
        /// Used whenever the caller's row limit is zero or negative.
        /// </summary>
        public const int DefaultMaxResults = 500;

        private readonly ICustomerRepository repository;

        public CustomerService(ICustomerRepository repository)
        {
            this.repository = repository;
        }

        // A blank search finds nothing; the text is trimmed.
        public async Task<List<Customer>> CustomerSearchAsync(CustomerSearchType searchType, string search, int maxNumberOfRowsReturned)
        {
            if (string.IsNullOrWhiteSpace(search))
            {
                return new List<Customer>();
            }
            // Example: a limit of 0 or -5 becomes 500, while 20 stays 20.
            int max = maxNumberOfRowsReturned > 0 ? maxNumberOfRowsReturned : DefaultMaxResults;
            return await repository.CustomerSearchAsync(searchType, search.Trim(), max) ?? new List<Customer>();
        }

        public Task<Customer> CustomerGetByIdAsync(string customerId)
        {
            return repository.CustomerGetByIdAsync(customerId);
        }
    }
}
