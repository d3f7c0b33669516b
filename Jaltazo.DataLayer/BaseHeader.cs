/*
 * Minimal ID and deletion flag shared by the lightweight header records.
 */
#nullable enable
namespace Jaltazo.DataLayer
{
    public abstract record BaseHeader
    {
        public int ID { get; init; }
        public bool IsDeleted { get; init; }
    }
}
