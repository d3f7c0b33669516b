/*
 * One week of a batch's feed: product, bags and cost, from which the cost per bird and the feed
 * quantity are derived.
 */
#nullable enable

using System.Text.Json.Serialization;

namespace Jaltazo.DataLayer

{
    public record BatchWeek
    {
        public int Week { get; init; }
        public int ProductID { get; init; }
        public decimal BagsPerWeek { get; init; }
        public decimal Cost { get; init; }

        [JsonIgnore]
        public decimal PerBird => CalculateCostPerBird(Cost, BagsPerWeek);
         
        /// <summary>
        /// A cost of 20 with 5 bags gives 20 / 40 * 5 / 10 = 0.25.
        /// </summary>
        public static decimal CalculateCostPerBird(decimal cost, decimal bagsPerWeek)
            => (cost / 40M) * bagsPerWeek / 10M;


        /// <summary>
        /// 4 bags for 2000 birds gives 4 * 25 / 1000 * 2 = 0.2.
        /// </summary>
        public FeedQuantity FeedRequirement(decimal birds)
        {
            return new FeedQuantity(
            ProductID,
            BagsPerWeek * 25M/1000M * (birds/1000M)
            );
        }
    }
}
