/*
 * Pairs a product ID with a feed quantity, the unit FeedTally.Add accumulates. Empty is a shared
 * zero quantity for product 0.
 */
using System;
namespace Jaltazo.DataLayer
{
    public struct FeedQuantity
    {
        public int ProductID { get; }
        public decimal Quantity { get; }
        public FeedQuantity(int productID, decimal quantity)
        {
            ProductID = productID;
            Quantity = quantity;
        }
        static readonly Lazy<FeedQuantity> _empty = new(() => new FeedQuantity(0, 0));

        public static FeedQuantity Empty => _empty.Value;
    }
}
