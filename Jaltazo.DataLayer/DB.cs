/*
 * Holds one shared repository for each data set: customers, feed plans, products and species. Each
 * getter creates an empty repository on first read if none is set. LoadData replaces all four with
 * repositories built from files in one folder, so code that reads before LoadData sees empty
 * repositories, and moves each type's ID counter to one above the highest ID it loaded.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Jaltazo.Utils;

namespace Jaltazo.DataLayer
{
    public static class DB
    {
        static string _dataPath = string.Empty;

        private static CustomerRepository _customers;
        public static CustomerRepository Customers
        {
            get => _customers ??= new CustomerRepository();
            set => _customers = value;
        }


        private static FeedPlanRepository _feedPlans;
        public static FeedPlanRepository FeedPlans
        {
            get => _feedPlans ??= new FeedPlanRepository();
            set => _feedPlans = value;
        }


        private static ProductRepository _products;
        public static ProductRepository Products
        {
            get => _products ??= new ProductRepository();
            set => _products = value;
        }


        private static SpeciesRepository _species;
        public static SpeciesRepository Species
        {
            get => _species ??= new SpeciesRepository();
            set => _species = value;
        }

        /// <summary>
        /// The file names are appended to dataPath exactly as given, so dataPath needs a trailing
        /// separator: "feed\" gives "feed\customers.dat".
        /// </summary>
        public static Unit LoadData(string dataPath)
        {
            _dataPath = dataPath;
            _customers = new CustomerRepository(_dataPath + @"customers.dat");
            _feedPlans = new FeedPlanRepository(_dataPath + @"feedplans.dat");
            _products = new ProductRepository(_dataPath + @"products.dat");
            _species = new SpeciesRepository(_dataPath + @"species.dat");
            Customer.SetNextID(NextID(_customers.Items.Select(h => h.ID)));
            FeedPlan.SetNextID(NextID(_feedPlans.Items.Select(h => h.ID)));
            Product.SetNextID(NextID(_products.Items.Select(p => p.ID)));
            Jaltazo.DataLayer.Species.SetNextID(NextID(_species.Items.Select(s => s.ID)));
            return Unit.Default;
        }

        static int NextID(IEnumerable<int> storedIDs) => storedIDs.DefaultIfEmpty().Max() + 1;

    }
}
