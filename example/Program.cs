/*
 * A short console caller of the DataLayer: it saves a species, two products, a customer and a
 * feed plan with two batches into the data folder given as its argument, reloads the folder,
 * prints the plan's customer, weeks and weekly deliveries, and saves the settings beside the data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jaltazo.DataLayer;

namespace Jaltazo.Example
{
    /// <summary>
    /// Loads the folder first and again after saving, so the plan shown is the one read back from
    /// disk. It returns 0 only when that read succeeds, and failed saves are printed but never
    /// change the exit code.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("Usage: Jaltazo.Example <data folder with trailing separator>");
                return 1;
            }
            // Paths below are built by plain concatenation, as in folder + "settings.json", so the
            // folder text needs its trailing separator to name a file inside it.
            string folder = args[0];
            DB.LoadData(folder);

            var species = new Species { Name = "Broilers", MaxFeedWeeks = 8 };
            var starter = new Product { Code = "S1", Name = "Starter" };
            var grower = new Product { Code = "G1", Name = "Grower" };
            var customer = new Customer { Name = "Hill Farm", MaxDeliverySize = 2 };
            DB.Species.Save(species);
            DB.Products.Save(starter);
            DB.Products.Save(grower);
            DB.Customers.Save(customer);

            var monday = new DateTime(2027, 1, 4);
            var plan = new FeedPlan
            {
                CustomerID = customer.ID,
                WeekCommencing = monday,
                Batches = new List<Batch>
                {
                    new Batch { Week = 0, Birds = 1000, SpeciesID = species.ID, WeeksToFeed = 3,
                        BatchWeeks = Enumerable.Range(0, 3).Select(w => new BatchWeek { Week = w, ProductID = starter.ID, BagsPerWeek = 40, Cost = 20 }).ToList() }.UpdateArrivalDate(monday),
                    new Batch { Week = 1, Birds = 2000, SpeciesID = species.ID, WeeksToFeed = 2,
                        BatchWeeks = Enumerable.Range(0, 2).Select(w => new BatchWeek { Week = w, ProductID = grower.ID, BagsPerWeek = 10, Cost = 20 }).ToList() }.UpdateArrivalDate(monday),
                }
            };
            // Save reports failure through its outcome instead of throwing, and only the first
            // error is shown.
            var saved = DB.FeedPlans.Save(plan);
            Console.WriteLine(saved.Match(_ => "Feed plan saved", errors => "Feed plan not saved: " + errors.First()));

            DB.LoadData(folder);
            // Get returns an outcome, so a plan that was not saved shows up here as a read error
            // and exit code 1.
            int result = DB.FeedPlans.Get(plan.ID).Match(
                stored =>
                {
                    Console.WriteLine($"Customer: {stored.CustomerName}");
                    Console.WriteLine($"Weeks: {stored.PlanWeeks}");
                    // Each week prints its date and then its delivery as product name and quantity
                    // pairs, keyed by product ID. A week with no delivery prints only its date.
                    foreach (var week in Proposal.Calculate(stored).Weeks)
                        Console.WriteLine($"{week.Week:yyyy-MM-dd}: " + string.Join(", ",
                            week.Delivery.Select(d => $"{DB.Products.Get(d.Key).DisplayName} {d.Value}")));
                    return 0;
                },
                errors => { Console.WriteLine("Feed plan not read: " + errors.First()); return 1; });

            // The settings file goes beside the data. Its save result is only printed, so the exit
            // code still comes from reading the plan.
            var settings = new Settings { SettingsPath = folder + "settings.json", DataPath = folder };
            Console.WriteLine(settings.Save().Match(_ => "Settings saved to " + settings.SettingsPath, errors => "Settings not saved: " + errors.First()));
            return result;
        }
    }
}
