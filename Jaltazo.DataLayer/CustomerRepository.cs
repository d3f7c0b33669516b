/*
 * Names customer files by ID and checks new customer names against the loaded items, so that names
 * stay unique.
 */
using System;
using System.Linq;
using Jaltazo.Utils;


namespace Jaltazo.DataLayer
{
    // These items are per customer.
    public class CustomerRepository : IndexRepository<CustomerHeader, Customer>
    {
        internal CustomerRepository() { }
        public CustomerRepository(string file) : base(file) { }

        // Filename is a function of the custmer ID.
        public override string Filename(int id)
        {
            // Adds five leading zeros and keeps the last six characters. ID 42 gives "0000042",
            // padding 1, and so "C000042"; IDs longer than six digits lose their leading digits.
            string identifier = "C";
            string ID = "00000" + id.ToString();
            int zeroPadding = ID.Length - 6;
            return identifier + ID.Substring(zeroPadding);
        }

        // Is name in the repository already?
        // Used to ensure unique names.
        public bool Exists(string name)
        {
            // Ignores case, so "abc" and "ABC" count as the same name.
            return Items.Any(v => v.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
