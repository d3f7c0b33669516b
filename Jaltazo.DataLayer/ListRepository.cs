/*
 * Keeps a whole data set as one JSON list in one file. Get returns null for an unknown ID. A
 * repository made without a file starts empty and has nowhere to write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Jaltazo.Utils;

namespace Jaltazo.DataLayer
{
    public abstract class ListRepository<T> where T : BaseEntity
    {
        readonly string _file = string.Empty;

        public List<T> Items { get; } = new();

        protected ListRepository() { }

        protected ListRepository(string file)
        {
            _file = file;
            if (File.Exists(file))
                Items = JsonSerializer.Deserialize<List<T>>(File.ReadAllText(file));
        }

        public T Get(int id) => Items.FirstOrDefault(i => i.ID == id);

        public Outcome<Unit> Save(T item)
        {
            if (_file == string.Empty)
                return new Error("The repository has no data file");
            try
            {
                int index = Items.FindIndex(i => i.ID == item.ID);
                if (index < 0) Items.Add(item);
                else Items[index] = item;
                File.WriteAllText(_file, JsonSerializer.Serialize(Items));
                return Unit.Outcome;
            }
            catch (Exception e)
            {
                return new Error(e.Message);
            }
        }
    }

    public class ProductRepository : ListRepository<Product>
    {
        internal ProductRepository() { }
        public ProductRepository(string file) : base(file) { }
    }

    public class SpeciesRepository : ListRepository<Species>
    {
        internal SpeciesRepository() { }
        public SpeciesRepository(string file) : base(file) { }
    }
}
