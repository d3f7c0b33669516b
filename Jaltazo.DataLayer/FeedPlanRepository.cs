/*
 * Names feed plan files by ID for the indexed repository.
 */
namespace Jaltazo.DataLayer
{
    public class FeedPlanRepository : IndexRepository<FeedPlanHeader, FeedPlan>
    {
        internal FeedPlanRepository() { }
        public FeedPlanRepository(string file) : base(file) { }

        // Use fancier ID, with letters...
        public override string Filename(int id)
        {
            // Same six-digit scheme as customer files but with an FP prefix, so ID 42 gives
            // "FP000042".
            string identifier = "FP";
            string ID = "00000" + id.ToString();
            int zeroPadding = ID.Length - 6;
            return identifier + ID.Substring(zeroPadding);
        }
    }
}
