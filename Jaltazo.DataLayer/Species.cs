/*
 * Describes a bird species by name and by the greatest number of weeks it needs feeding. New
 * species take IDs from a counter shared by all instances, while species read from storage keep
 * their stored ID.
 */
using System;
using System.Linq;
using Jaltazo.Utils;
using System.Text.Json.Serialization;

namespace Jaltazo.DataLayer
{
    // Rather than being saved to a file, Species are serialized to a long string
    // when other entities are persisted.

    // The Batch entity has a Species member field, but it's generated from
    // the SpeciesID for easy of reference (so we don't need a call to the DB).
    public record Species : BaseEntity
    {
        /// <summary>
        /// Used when species are read back. It keeps the given ID and leaves the counter unchanged.
        /// </summary>
        [JsonConstructor]
        public Species(int id, DateTime dateCreated, DateTime lastUpdated, bool isDeleted, string name, int maxFeedWeeks)
            : base(id, dateCreated, lastUpdated, isDeleted)
        {
            Name = name;
            MaxFeedWeeks = maxFeedWeeks;
        }

        /// <summary>
        /// Each new species takes the next counter value, so IDs rise by one from 1, or from one
        /// above the highest stored ID once DB.LoadData has run.
        /// </summary>
        public Species()
        {
            this.ID = NextID();
        }

        static readonly object _idLock = new object();
        static int _nextID = 1;
        static int NextID()
        {
            // The lock stops two threads that create species at the same time from getting the
            // same ID.
            lock (_idLock)
            {
                return _nextID++;
            }
        }
        internal static void SetNextID(int nextID)
        {
            _nextID = nextID;
        }

        /// <summary>
        /// Created once on first use with ID 0, an empty name and zero weeks, then shared by every
        /// caller of Empty.
        /// </summary>
        static readonly Lazy<Species> _species = new(() => new Species(0, DateTime.MinValue, DateTime.MinValue, false, string.Empty, 0));
        public static Species Empty => _species.Value;

        public string Name { get; init; } = string.Empty;

        // The maximum number of weeks the species needs to be fed.
        public int MaxFeedWeeks { get; init; }
    }
}
