/*
 * Exercises the data layer through temporary folders. Each test that stores data through the
 * repositories first loads a fresh, empty folder, saves, and often loads the folder again so its
 * assertions check what was written. SavePlan supplies the shared two-batch plan, and the proposal
 * test traces that plan into weekly deliveries under several delivery limits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jaltazo.DataLayer;
using Xunit;

// DB is static, so the tests that use it must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Jaltazo.Tests
{
    public class DataLayerTests
    {
        static readonly DateTime Monday = new DateTime(2027, 1, 4);

        static string LoadNewFolder()
        {
            // A fresh GUID-named folder keeps tests from seeing each other's files. The trailing
            // separator lets callers join file names by plain concatenation, as the first test
            // does with Filename.
            var folder = Path.Combine(Path.GetTempPath(), "jaltazo-" + Guid.NewGuid()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            DB.LoadData(folder);
            return folder;
        }

        /// <summary>
        /// Arrival is set directly to Monday plus seven days per week. The batch gets one BatchWeek
        /// per fed week, all with the same product and bags per week.
        /// </summary>
        static Batch NewBatch(int week, int birds, int speciesID, int productID, decimal bagsPerWeek, int weeksToFeed) => new Batch
        {
            Week = week,
            ArrivalDate = Monday.AddDays(week * 7),
            Birds = birds,
            SpeciesID = speciesID,
            WeeksToFeed = weeksToFeed,
            BatchWeeks = Enumerable.Range(0, weeksToFeed)
                .Select(w => new BatchWeek { Week = w, ProductID = productID, BagsPerWeek = bagsPerWeek, Cost = 20 }).ToList()
        };

        // A customer taking at most 2 per delivery, and a plan of two batches over three weeks:
        // 1000 birds from the first week eating 1.0 of product 1 a week, and 2000 birds from the
        // second week eating 0.5 of product 2 a week.
        static FeedPlan SavePlan(decimal maxDeliverySize = 2)
        {
            var species = new Species { Name = "Layers", MaxFeedWeeks = 20 };
            Assert.False(DB.Species.Save(species).IsError);
            var customer = new Customer { Name = "Hill Farm", MaxDeliverySize = maxDeliverySize };
            Assert.False(DB.Customers.Save(customer).IsError);
            var plan = new FeedPlan
            {
                CustomerID = customer.ID,
                WeekCommencing = Monday,
                Batches = new List<Batch> { NewBatch(0, 1000, species.ID, 1, 40, 3), NewBatch(1, 2000, species.ID, 2, 10, 2) }
            };
            Assert.False(DB.FeedPlans.Save(plan).IsError);
            return plan;
        }

        [Fact]
        public void LoadDataReadsTheFourDataSets()
        {
            var folder = LoadNewFolder();
            Assert.Empty(DB.Customers.Items);
            Assert.Empty(DB.Products.Items);
            var plan = SavePlan();
            var product = new Product { Code = "A1", Name = "Layers Mash" };
            DB.Products.Save(product);

            // The assertions after this reload are meant to check data read back from the folder,
            // not the objects saved above.
            DB.LoadData(folder);
            Assert.Equal("Hill Farm", DB.Customers.Items.Single().Name);
            Assert.Equal("Hill Farm", DB.FeedPlans.Items.Cast<FeedPlanHeader>().Single().CustomerName);
            Assert.Equal("Layers", DB.Species.Items.Single().Name);
            Assert.Equal("A1 - Layers Mash", DB.Products.Get(product.ID).DisplayName);
            // Equality here spans a JSON round trip, so the plan must compare by its contents,
            // batch list included, and not by reference.
            Assert.Equal(plan, DB.FeedPlans.Get(plan.ID).Result);
            Assert.True(File.Exists(folder + DB.Customers.Filename(plan.CustomerID)));
        }

        [Fact]
        public void CustomersSaveReadBackAndCheckNames()
        {
            var folder = LoadNewFolder();
            var customer = new Customer { Name = "Hill Farm", Mobile = "07700", MaxDeliverySize = 5 };
            DB.Customers.Save(customer);
            // The copy keeps the customer's ID, so the second save replaces the first header
            // instead of adding one, leaving a single customer.
            DB.Customers.Save(customer with { Phone = "0161" });
            DB.LoadData(folder);

            Assert.Single(DB.Customers.Items);
            var read = DB.Customers.Get(customer.ID).Result;
            Assert.Equal("0161", read.Phone);
            Assert.Equal("07700", read.ContactNumber);
            // Name lookup is expected to ignore case.
            Assert.True(DB.Customers.Exists("HILL farm"));
            Assert.False(DB.Customers.Exists("Dale Farm"));
            // No file exists for that ID, so reading it throws inside IndexRepository.Get, which
            // returns the exception's message as an error.
            Assert.True(DB.Customers.Get(customer.ID + 1000).IsError);
            Assert.Equal("C000042", DB.Customers.Filename(42));
            Assert.Equal("FP000042", DB.FeedPlans.Filename(42));
        }

        [Fact]
        public void LoadDataMovesNewIDsPastTheStoredOnes()
        {
            var folder = LoadNewFolder();
            DB.Customers.Save(new Customer { Name = "Meadow Eggs" } with { ID = 500 });
            DB.Products.Save(new Product { Code = "P1" } with { ID = 700 });
            DB.LoadData(folder);

            var customer = new Customer { Name = "Hill Farm" };
            // A new object is expected to take the next ID after the highest stored one, so 500
            // gives 501 and 700 gives 701.
            Assert.Equal(501, customer.ID);
            Assert.Equal(701, new Product().ID);
            DB.Customers.Save(customer);
            DB.LoadData(folder);
            Assert.Equal("Meadow Eggs", DB.Customers.Get(500).Result.Name);
            Assert.Equal(2, DB.Customers.Items.Count);
        }

        [Fact]
        public void RepositoriesWithoutAFileReturnErrors()
        {
            // There is no LoadNewFolder here. After null is assigned, the repositories are
            // expected to behave like ones made without a file: empty, and answering every Save
            // and Get with an error.
            DB.Customers = null;
            DB.Species = null;
            Assert.Empty(DB.Customers.Items);
            Assert.True(DB.Customers.Save(new Customer()).IsError);
            Assert.True(DB.Customers.Get(1).IsError);
            Assert.True(DB.Species.Save(new Species()).IsError);
        }

        [Fact]
        public void FeedPlansNeedTheirCustomer()
        {
            LoadNewFolder();
            var plan = SavePlan();
            // Three weeks is where both batches end: 0 + 3 for the first and 1 + 2 for the second.
            Assert.Equal(3, plan.PlanWeeks);
            Assert.Equal("Hill Farm", plan.CustomerName);

            var orphan = new FeedPlan { CustomerID = 999999, Batches = plan.Batches };
            Assert.Equal("Customer not found", Assert.Throws<ArgumentException>(() => orphan.Customer).Message);
            // Save extracts the header before writing any file. If that step throws for the
            // missing customer, no entity file is left, and Get fails as well.
            Assert.True(DB.FeedPlans.Save(orphan).IsError);
            Assert.True(DB.FeedPlans.Get(orphan.ID).IsError);
            // Dropping a batch makes the plans unequal, so equality looks at the batch list's
            // contents.
            Assert.NotEqual(plan, plan with { Batches = plan.Batches.Take(1).ToList() });
        }

        [Fact]
        public void BatchShowsItsSpeciesAndFeed()
        {
            LoadNewFolder();
            var species = new Species { Name = "Broilers" };
            DB.Species.Save(species);
            var batch = NewBatch(0, 12500, species.ID, 7, 4, 4);
            Assert.Equal($"{12500:#,###,##0} Broilers", batch.DisplayBirds);
            Assert.Equal($"{12500:#,###,##0} Species not found", (batch with { SpeciesID = species.ID + 1000 }).DisplayBirds);
            Assert.Equal(new ProposalBatch(12500, "Broilers", 0, 4), batch.ToProposalBatch());
            // Two batches built separately from the same values must hash and compare alike,
            // BatchWeeks lists included, for the set to hold only one.
            Assert.Single(new HashSet<Batch> { batch, NewBatch(0, 12500, species.ID, 7, 4, 4) });

            // With four fed weeks from Monday, the end is 21 days on, the start of the last fed
            // week rather than the day after it.
            Assert.Equal(Monday.AddDays(21), batch.BatchEnd);
            Assert.Equal(Monday.AddDays(14), batch.UpdateArrivalDate(Monday.AddDays(14)).ArrivalDate);
            Assert.Equal((4 * 0.25m / 100).ToString("C"), batch.CostPerBird);
            var requirement = batch.FeedRequirements(Monday.AddDays(14));
            Assert.Equal(7, requirement.ProductID);
            // The asserted quantities fit one ratio of birds times bags per week. Here 12500 × 4
            // gives 1.25, just as 1000 × 40 gives 1.0 and 2000 × 10 gives 0.5 in SavePlan.
            Assert.Equal(1.25m, requirement.Quantity);
            Assert.Equal(0, batch.FeedRequirements(Monday.AddDays(28)).Quantity);
            Assert.Equal(0, batch.FeedRequirements(Monday.AddDays(-7)).Quantity);
        }

        [Fact]
        public void ProposalSplitsTheRequirementsIntoDeliveries()
        {
            LoadNewFolder();
            var proposal = Proposal.Calculate(SavePlan());

            // The proposal starts a week before the plan, giving one delivery week ahead of the
            // three plan weeks.
            Assert.Equal(new[] { -7, 0, 7, 14 }, proposal.Weeks.Select(w => (w.Week - Monday).Days));
            Assert.Equal(1000, proposal.Weeks[1].BirdArrivals.Single().Birds);
            Assert.Equal(2000, proposal.Weeks[2].BirdArrivals.Single().Birds);
            // In the plan weeks, the first needs 1.0 from the first batch alone, then each later
            // week needs 1.0 + 0.5 once the second batch arrives.
            Assert.Equal(new[] { 1.0m, 1.5m, 1.5m }, proposal.Weeks.Skip(1).Select(w => w.Requirements.TotalWeight));
            // Week 1 and half of week 2 go in the first delivery, the rest in the second.
            foreach (var delivered in new[] { proposal.Weeks[0].Delivery, proposal.Weeks[1].Delivery })
            {
                // Each of the two deliveries reaches the limit of 2 exactly (1.5 + 0.5). Together
                // they carry 3.0 of product 1 and 1.0 of product 2, the whole plan.
                Assert.Equal(1.5m, delivered[1]);
                Assert.Equal(0.5m, delivered[2]);
            }
            Assert.Empty(proposal.Weeks[2].Delivery);
            Assert.Empty(proposal.Weeks[3].Delivery);
            Assert.Equal(new[] { 1, 2 }, proposal.ProductIDs.OrderBy(id => id));
            Assert.Equal("Hill Farm", proposal.Customer.Name);

            // Under a large maximum everything goes in one delivery before the first week.
            var single = Proposal.Calculate(SavePlan(100));
            Assert.Equal(3.0m, single.Weeks[0].Delivery[1]);
            Assert.Equal(1.0m, single.Weeks[0].Delivery[2]);

            // No feed is lost when the last week, or the first, needs more than the maximum.
            foreach (var maxDeliverySize in new[] { 1.5m, 0.5m })
            {
                var weeks = Proposal.Calculate(SavePlan(maxDeliverySize)).Weeks;
                // Whatever the split, the sums over all weeks must equal the plan's totals of 3.0
                // and 1.0.
                Assert.Equal(3.0m, weeks.Sum(w => w.Delivery.BagsOfProduct(1)));
                Assert.Equal(1.0m, weeks.Sum(w => w.Delivery.BagsOfProduct(2)));
            }
        }

        [Fact]
        public void FeedTallyArithmetic()
        {
            var tally = new FeedTally();
            tally.Add(new FeedQuantity(1, 1.01m));
            tally.Add(new FeedQuantity(1, 0.5m));
            tally.Add(new FeedTally { [2] = -0.5m });
            Assert.Equal(1.51m, tally[1]);
            // The raw 1.51 is expected to read as 1.525 bags. The negative amount of product 2 and
            // the absent product 3 both read as 0.
            Assert.Equal(1.525m, tally.BagsOfProduct(1));
            Assert.Equal(0, tally.BagsOfProduct(2));
            Assert.Equal(0, tally.BagsOfProduct(3));

            tally.ConvertToBags();
            // After conversion the total counts only product 1's 1.525, and product 2's negative
            // amount adds nothing.
            Assert.Equal(1.525m, tally.TotalWeight);
            tally.Subtract(new FeedTally { [1] = 0.025m });
            Assert.Equal(1.5m, tally[1]);
            Assert.Throws<ArgumentOutOfRangeException>(() => tally.Subtract(new FeedTally { [3] = 1 }));

            var copy = new FeedTally { [9] = 9 };
            copy.Copy(tally);
            Assert.Equal(tally.ProductIDs, copy.ProductIDs);
        }

        [Fact]
        public void SettingsSaveWritesJson()
        {
            var file = Path.GetTempFileName();
            var settings = new Settings { SettingsPath = file, DataPath = "/data/" };
            Assert.False(settings.Save().IsError);
            var json = File.ReadAllText(file);
            // The settings path is expected to be left out of the JSON, which has a space after
            // the colon.
            Assert.Contains("\"DataPath\": \"/data/\"", json);
            Assert.DoesNotContain("SettingsPath", json);
            Assert.True(new Settings().Save().IsError);
        }

        [Fact]
        public void AgeOnFarmNames()
        {
            Assert.Equal(new[] { "One Day", "1/2 weeks", "2/3 weeks" }, AgeOnFarm.List(3).Select(a => a.Name));
            Assert.Equal("day old", new AgeOnFarm(0).ProposalText);
            Assert.Equal("3-4 weeks", new AgeOnFarm(3).ProposalText);
        }
    }
}
