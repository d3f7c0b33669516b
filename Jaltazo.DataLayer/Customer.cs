/*
 * A customer record with contact details and a maximum delivery size. New customers draw IDs from
 * a static counter shared by the whole process. Customers read from JSON keep their stored ID
 * through the constructor marked for deserialisation and do not advance that counter. Empty is one
 * shared customer with ID 0, blank text and minimum dates, built on first use.
 */
#nullable enable

using System;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace Jaltazo.DataLayer

{
    public record Customer : BaseEntity, IIndexedEntity
    {
        private static readonly object _idLock = new();
        private static int _nextID = 1;
        /// <summary>
        /// The lock ensures that concurrent creations never get the same ID; the first call returns
        /// 1, or one above the highest stored ID once DB.LoadData has run.
        /// </summary>
        private static int NextID()
        {
            lock (_idLock)
            {
                return _nextID++;
            }
        }

        internal static void SetNextID(int nextID) => _nextID = nextID;

        readonly string _name = string.Empty;
        readonly string _contact = string.Empty;
        readonly string _address = string.Empty;
        readonly string _phone = string.Empty;
        readonly string _mobile = string.Empty;
        readonly string _email = string.Empty;
        readonly decimal _maxDeliverySize;

        private static readonly Lazy<Customer> _empty = new(() => new
            (0, DateTime.MinValue, DateTime.MinValue, false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, decimal.Zero));
        public static Customer Empty { get => _empty.Value; }

        public string Name { get => _name; init => _name = value; }
        public string Contact { get => _contact; init => _contact = value; }
        public string Address { get => _address; init => _address = value; }
        public string Phone { get => _phone; init => _phone = value; }
        public string Mobile { get => _mobile; init => _mobile = value; }
        public string Email { get => _email; init => _email = value; }
        public decimal MaxDeliverySize { get => _maxDeliverySize; init => _maxDeliverySize = value; }

        [JsonIgnore]
        public string ContactNumber => !string.IsNullOrEmpty(Mobile) ? Mobile : Phone ?? string.Empty;

        [JsonConstructor]
        public Customer(
            int id,
            DateTime dateCreated,
            DateTime lastUpdated,
            bool isDeleted,
            string name,
            string contact,
            string address,
            string phone,
            string mobile,
            string email,
            decimal maxDeliverySize
            ) : base(
                id,
                dateCreated,
                lastUpdated,
                isDeleted
                )
        {
            Name = name;
            Contact = contact;
            Address = address;
            Phone = phone;
            Mobile = mobile;
            Email = email;
            MaxDeliverySize = maxDeliverySize;
        }

        /// <summary>
        /// Takes the next counter value, so every new customer gets a distinct ID starting at 1 (or
        /// above the highest loaded ID), with timestamps set by the base constructor.
        /// </summary>
        public Customer()
        {
            ID = NextID();
        }

        /// <summary>
        /// Copies only ID, IsDeleted and Name into a CustomerHeader.
        /// </summary>
        public BaseHeader ExtractHeader() => new CustomerHeader
        {
            ID = ID,
            IsDeleted = IsDeleted,
            Name = Name
        };
    }
}
