/*
 * Record that adds a customer's name to the shared header fields.
 */
namespace Jaltazo.DataLayer
{
    public record CustomerHeader : BaseHeader
    {
        public string Name { get; init; } = string.Empty;
    }
}
