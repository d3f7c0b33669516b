/*
 * Builds a delivery proposal from a feed plan for display and printing. Calculate creates one
 * ProposalWeek per plan week plus a leading week, and fills each week's bird arrivals and feed
 * requirements. It also keeps a running tally of requirements not yet delivered. When that tally
 * goes over the customer's maximum delivery size, or at the last week, the queued weeks are merged
 * into one delivery. That delivery is topped up from the current week and booked to the week noted
 * when the previous delivery closed, which is index 0 for the first one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jaltazo.Utils;

// These objects and calculations are not currently persisted to Feedplan,
// as they are only meant to be displayed on screen and printed.

namespace Jaltazo.DataLayer
{
    // Week entity.
    public class ProposalWeek
    {
        /// <summary>
        /// Start date of the week; a batch is listed as arriving only when its arrival date equals
        /// this value exactly.
        /// </summary>
        public DateTime Week { get; init; }
        public FeedTally Requirements { get; } = new FeedTally();
        /// <summary>
        /// Filled only for weeks that a delivery is booked to; every other week keeps an empty
        /// tally.
        /// </summary>
        public FeedTally Delivery { get; } = new FeedTally();
        public List<ProposalBatch> BirdArrivals { get; } = new List<ProposalBatch>();
    }

    // Batch entity.
    public record ProposalBatch(int Birds, string Species, int AgeOnFarm, int WeeksToFeed)
    {
        public int Birds { get; init; } = Birds;
        public string Species { get; init; } = Species;
        public int AgeOnFarm { get; init; } = AgeOnFarm;
        public int WeeksToFeed { get; init; } = WeeksToFeed;
        public string DisplayBirds
        {
            // Formats the count with group separators in the current culture, so 12500 birds shows
            // as "12,500" followed by the species name, and zero shows as "0".
            get => $"{Birds:#,###,##0} {Species}";
        }
    }

    // Proposal record.
    public record Proposal(List<ProposalWeek> Weeks, Customer Customer, List<int> ProductIDs, FeedPlan Feedplan)
    {
        public List<ProposalWeek> Weeks { get; init; } = Weeks;
        public Customer Customer { get; init; } = Customer;
        public List<int> ProductIDs { get; init; } = ProductIDs;
        public FeedPlan Feedplan { get; init; } = Feedplan;

        public static Proposal Calculate(FeedPlan feedPlan)
        {
            var batches = feedPlan.Batches;
            var weeksToDisplay = feedPlan.PlanWeeks;

            // Index 0 is the week before FirstWeek and index i is FirstWeek plus i-1 weeks, so
            // PlanWeeks 3 gives four entries at -7, 0, 7 and 14 days.
            List<ProposalWeek> weeks = new(weeksToDisplay + 1);

            // Add a week instance to the weeks list for each week we're going to display.
            for (int i = 0; i <= weeksToDisplay; i++)
            {
                weeks.Add(new ProposalWeek
                {
                    Week = feedPlan.FirstWeek.AddDays((i - 1) * 7)
                });
            }

            // Index of the week that takes the next delivery; the first delivery lands in the week
            // before the plan starts.
            int dispatchStart = 0;
            var requirements = new FeedTally();
            // Week tallies queued since the last delivery and waiting to be merged into the next
            // one.
            var toDispatch = new List<FeedTally>();
            var maxDeliverySize = feedPlan.Customer.MaxDeliverySize;
            HashSet<int> productIDs = new();

            // Start with week 1 and loop through to the last week.
            for (int i = 1; i <= weeksToDisplay; i++)
            {
                // Add bird arrivals for just this week.
                foreach (var thisWeekBatch in batches.Where(b => b.ArrivalDate == weeks[i].Week))
                {
                    weeks[i].BirdArrivals.Add(thisWeekBatch.ToProposalBatch());
                }

                // Tally the feed requirements for this week for all batches.
                foreach (FeedQuantity req in batches.Select(b => b.FeedRequirements(weeks[i].Week)))
                {
                    // Zero or negative quantities are left out of both the running tally and the
                    // week's tally.
                    if (req.Quantity > 0)
                    {
                        requirements.Add(req);
                        weeks[i].Requirements.Add(req);
                    }
                }

                // We don't dispatch based on general feed requirements but rather full deliveries.
                // End goal: at the end of this loop, all weeks have deliveries asigned to them, 
                // possibly empty, and requirements and toDispatch are completely empty.
                if (requirements.Sum(r => requirements.BagsOfProduct(r.Key)) > maxDeliverySize || i == weeksToDisplay)
                {
                    // One big tally, ignore weeks.
                    var dispatchTotal = toDispatch.Aggregate(new FeedTally(), (tally, week) =>
                    {
                        // Each queued week is added into the new seed tally, so the tallies held
                        // in toDispatch are only read here.
                        tally.Add(week);
                        return tally;
                    });
                    // The merged total covers only the weeks before the current one, and it is
                    // converted to bags before its weight becomes the starting delivery size.
                    dispatchTotal.ConvertToBags();
                    decimal dispatchSize = dispatchTotal.TotalWeight;

                    FeedTally toDeliver = new FeedTally(weeks[i].Requirements); // Copy requirements.

                    decimal buyback = 0.025M; // For skipping one unit of one product, as needed.

                    // Tops the delivery up to the maximum by taking one step from each of the
                    // current week's products in turn. skipped advances when a product still has
                    // some left, and stays put when a product is used up and removed, because the
                    // next product moves into that position; it wraps to 0 at the end. With A 0.05
                    // and B 0.1 the steps go A to 0.025, B to 0.075, then A to 0 and removed, then
                    // B alone. The loop stops early if the week runs out of products. At the last
                    // week it takes all that is left, as no later delivery follows.
                    for (int skipped = 0; (dispatchSize < maxDeliverySize || i == weeksToDisplay) && toDeliver.Keys.Count > 0; )
                    {
                        dispatchSize += buyback;

                        int key = toDeliver.Keys.Skip(skipped).First();
                        // Adds the step to the product's delivered amount, starting from 0 if the
                        // product is not in the delivery yet.
                        dispatchTotal[key] = buyback + (dispatchTotal.TryGetValue(key, out var dispatchWeight) ?
                            dispatchWeight
                            : 0);
                        toDeliver[key] -= buyback;

                        if (toDeliver[key] <= 0)
                        {
                            toDeliver.Remove(key);
                        }
                        else
                        {
                            skipped++;
                        }

                        if (skipped >= toDeliver.Keys.Count)
                        {
                            skipped = 0;
                        }
                    }

                    // Assign dispatch to its week. A close in week 1 leaves the next delivery at
                    // index 0 too, so it is added to the one already there.
                    weeks[dispatchStart].Delivery.Add(dispatchTotal);

                    // We'll also need to track all the product IDs used, so let's add them.
                    foreach (var key in dispatchTotal.ProductIDs)
                    {
                        productIDs.Add(key);
                    }

                    // Only what was delivered leaves the running tally, so leftover requirements
                    // still count toward the next trigger.
                    requirements.Subtract(dispatchTotal); // Remove total dispatch from requirements...

                    toDispatch.Clear();

                    // Whatever the top-up did not take from the current week becomes the first
                    // entry of the next delivery.
                    toDispatch.Add(toDeliver);

                    // The next delivery is booked one week before the week that closed this one.
                    dispatchStart = i - 1;
                }
                else
                {
                    // Still under the limit, so this week's requirements wait in the queue.
                    toDispatch.Add(weeks[i].Requirements);
                }
            }

            // Product IDs come from a set and are in no particular order.
            return new Proposal(weeks, feedPlan.Customer, productIDs.ToList(), feedPlan);
        }
    }
}
