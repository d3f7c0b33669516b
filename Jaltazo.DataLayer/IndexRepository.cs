/*
 * Keeps the headers of one data set in an index file, and each entity in a file of its own beside
 * the index, named by Filename(id). Entities and the index are stored as JSON. A repository made
 * without a file starts empty and has nowhere to read or write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Jaltazo.Utils;

namespace Jaltazo.DataLayer
{
    public abstract class IndexRepository<THeader, TEntity>
        where THeader : BaseHeader
        where TEntity : IIndexedEntity
    {
        readonly string _file = string.Empty;

        public List<THeader> Items { get; } = new();

        protected IndexRepository() { }

        protected IndexRepository(string file)
        {
            _file = file;
            if (File.Exists(file))
                Items = JsonSerializer.Deserialize<List<THeader>>(File.ReadAllText(file));
        }

        public abstract string Filename(int id);

        string EntityPath(int id) => Path.Combine(Path.GetDirectoryName(_file), Filename(id));

        public Outcome<TEntity> Get(int id)
        {
            if (_file == string.Empty)
                return new Error("The repository has no data file");
            try
            {
                return JsonSerializer.Deserialize<TEntity>(File.ReadAllText(EntityPath(id)));
            }
            catch (Exception e)
            {
                return new Error(e.Message);
            }
        }

        /// <summary>
        /// Writes the entity's own file, puts its header in place of the one with the same ID (or
        /// adds it), then rewrites the index.
        /// </summary>
        public Outcome<Unit> Save(TEntity entity)
        {
            if (_file == string.Empty)
                return new Error("The repository has no data file");
            try
            {
                var header = (THeader)entity.ExtractHeader();
                File.WriteAllText(EntityPath(entity.ID), JsonSerializer.Serialize(entity));
                int index = Items.FindIndex(h => h.ID == entity.ID);
                if (index < 0) Items.Add(header);
                else Items[index] = header;
                File.WriteAllText(_file, JsonSerializer.Serialize(Items));
                return Unit.Outcome;
            }
            catch (Exception e)
            {
                return new Error(e.Message);
            }
        }
    }
}
