/*
 * What an entity kept in an IndexRepository shares: its ID, which names its file, and the header
 * that stands for it in the index.
 */
namespace Jaltazo.DataLayer
{
    public interface IIndexedEntity
    {
        int ID { get; }
        BaseHeader ExtractHeader();
    }
}
