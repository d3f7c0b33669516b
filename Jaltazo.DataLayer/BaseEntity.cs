/*
 * Common identity, timestamps and deletion flag for stored records.
 */
#nullable enable

using System;
using System.Text.Json.Serialization;

namespace Jaltazo.DataLayer
{
    public record BaseEntity
    {
        public int ID { get; init; }
        public DateTime DateCreated { get; init; }
        public DateTime LastUpdated { get; init; }
        public bool IsDeleted { get; init; }

        /// <summary>
        /// New entities are stamped with the current local time, with LastUpdated equal to
        /// DateCreated.
        /// </summary>
        protected BaseEntity()
        {
            DateCreated = DateTime.Now;
            LastUpdated = DateCreated;
            IsDeleted = false;
        }

        /// <summary>
        /// Restores the stored values as given, without stamping.
        /// </summary>
        public BaseEntity(int id, DateTime dateCreated, DateTime lastUpdated, bool isDeleted)
        {
            (ID, DateCreated, LastUpdated, IsDeleted) = (id, dateCreated, lastUpdated, isDeleted);
        }
    }
}
