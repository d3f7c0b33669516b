/*
 * Maps product IDs to feed amounts and merges, subtracts or rounds whole tallies in place. Callers
 * combine tallies with Add and Subtract, then read amounts rounded up to bag fractions through
 * BagsOfProduct or ConvertToBags.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jaltazo.DataLayer
{
    public class FeedTally : Dictionary<int, decimal>
    {
        public FeedTally()
        {
        }

        public FeedTally(FeedTally source)
        {
            foreach (var product in source.Keys)
                this[product] = source[product];
        }

        /// <summary>
        /// Adds each source amount to the existing one, treating a missing product as zero.
        /// </summary>
        public void Add(FeedTally source)
        {
            foreach (var product in source.Keys)
                this[product] = source[product] + (TryGetValue(product, out var q) ? q : 0);
        }

        public void Add(FeedQuantity quantity)
        {
            this[quantity.ProductID] = quantity.Quantity + (TryGetValue(quantity.ProductID, out var q) ? q : 0);
        }

        /// <summary>
        /// Throws if a product in source is absent here. Amounts that are present can still go
        /// negative.
        /// </summary>
        public void Subtract(FeedTally source)
        {
            foreach (var product in source.Keys)
            {
                if (!ContainsKey(product))
                    throw(new ArgumentOutOfRangeException("Cannot subtract below zero"));
                this[product] -= source[product];
            }
        }

        /// <summary>
        /// Rounds up to the next fortieth, so 1.01 gives Ceiling(40.4) = 41, then 41 / 40 = 1.025.
        /// Missing or negative amounts give 0.
        /// </summary>
        public decimal BagsOfProduct(int id)
        {
            if (!ContainsKey(id) || this[id] < 0)
                return 0;
            return Math.Ceiling(this[id]*40)/40;
        }

        public void ConvertToBags()
        {
            foreach (var id in Keys.ToList())
                this[id] = BagsOfProduct(id);
        }

        /// <summary>
        /// Unlike the copy constructor, this clears existing entries first.
        /// </summary>
        public void Copy(FeedTally source)
        {
            Clear();
            foreach (var product in source.Keys)
                this[product] = source[product];
        }

        public decimal TotalWeight => this.Sum(d => d.Value);

        public IEnumerable<int> ProductIDs => Keys;
    }
}
