/*
 * Catalogue entry for one feed product: its code, names, protein, texture, bag colour, comment,
 * Flubenvet flag and list price. Products made with the parameterless constructor take their IDs
 * from a static counter guarded by a lock. The JSON constructor keeps the stored ID. Empty is one
 * shared blank product with ID 0.
 */
using System;
using System.Text.Json.Serialization;

namespace Jaltazo.DataLayer
{
    public record Product : BaseEntity
    {
        
        public string Code { get; init; } = string.Empty;
        public string Name { get; init; } = string.Empty;
        public string ShortName { get; init; } = string.Empty;
        public decimal Protein { get; init; }
        public string Texture { get; init; } = string.Empty;
        public string BagColour { get; init; } = string.Empty;
        public string Comment { get; init; } = string.Empty;
        public bool Flubenvet { get; init; }
        public decimal ListPrice { get; init; }
        
        /// <summary>
        /// Formatted with the current culture's currency symbol.
        /// </summary>
        [JsonIgnore]
        public string DisplayListPrice => ListPrice.ToString("C");

        static readonly object _idLock = new();
        static int _nextID = 1;

        static int NextID()
        {
            lock (_idLock)
            {
                return _nextID++;
            }
        }

        /// <summary>
        /// Sets the ID the next parameterless construction receives.
        /// </summary>
        internal static void SetNextID(int nextID) => _nextID = nextID;

        static readonly Lazy<Product> _empty = new(() => new Product(0, DateTime.MinValue, DateTime.MinValue, false, string.Empty, string.Empty, string.Empty, 0.0m, string.Empty, string.Empty, string.Empty, false, 0.0m));

        public static Product Empty => _empty.Value;

        /// <summary>
        /// Blank when Code is empty, as for Empty. Otherwise code A1 and name Layers give "A1 -
        /// Layers".
        /// </summary>
        [JsonIgnore]
        public string DisplayName => Code == "" ? "" : Code + " - " + Name;

        /// <summary>
        /// System.Text.Json matches these parameters to the properties by name when reading stored
        /// products.
        /// </summary>
        [JsonConstructor]
        public Product(int id, DateTime dateCreated, DateTime lastUpdated, bool isDeleted, string code, string name, string shortName, decimal protein, string texture, string bagColour, string comment, bool flubenvet, decimal listPrice)
        : base(id, dateCreated, lastUpdated, isDeleted)
        {
            Code = code;
            Name = name;
            ShortName = shortName;
            Protein = protein;
            Texture = texture;
            BagColour = bagColour;
            Comment = comment;
            Flubenvet = flubenvet;
            ListPrice = listPrice;
        }

        public Product()
        { ID = NextID(); }
    }
}
