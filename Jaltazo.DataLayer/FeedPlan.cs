/*
 * Holds one customer's weekly feed plan as a list of batches, plus the date span the batches cover
 * and a small header used in listings. Plans made with the parameterless constructor take their
 * IDs from a static counter guarded by a lock. Plans read from JSON keep the ID they were stored
 * with. The customer is looked up in DB every time Customer or CustomerName is read, and
 * ExtractHeader copies that name into a FeedPlanHeader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text.Json.Serialization;
using Jaltazo.Utils;

namespace Jaltazo.DataLayer
{
    public record FeedPlan : BaseEntity, IIndexedEntity
    {

        public int CustomerID { get; init; }
        public DateTime WeekCommencing { get; init; }
        public bool RelativeBatches { get; init; }
        /// <summary>
        /// Creates an empty list on first read if none was set, so callers never get a null
        /// Batches.
        /// </summary>
        public List<Batch> Batches { get => _batches ??= new List<Batch>(); init => _batches = value; }

        /// <summary>
        /// The customer is looked up again on every access. The lookup's failure branch throws
        /// ArgumentException, so CustomerName and ExtractHeader also throw for an unknown
        /// CustomerID.
        /// </summary>
        [JsonIgnore]
        public Customer Customer => DB.Customers.Get(CustomerID)
            .Match(customer => customer, _ => throw new ArgumentException("Customer not found"));


        [JsonIgnore]
        public string CustomerName => Customer.Name;
        
        static readonly object _idLock = new();
        static int _nextID = 1;

        static int NextID()
        {
            lock (_idLock)
            {
                return _nextID++;
            }
        }

        internal static void SetNextID(int nextID) => _nextID = nextID;

        /// <summary>
        /// One shared instance with ID 0 and no batches, built on first use.
        /// </summary>
        static readonly Lazy<FeedPlan> _empty = new(() => new FeedPlan(0, DateTime.MinValue, DateTime.MinValue, false, 0, DateTime.MinValue, new List<Batch>()));

        public static FeedPlan Empty => _empty.Value;

        /// <summary>
        /// Min and Max throw InvalidOperationException when Batches is empty, so PlanWeeks throws
        /// too.
        /// </summary>
        [JsonIgnore]
        public DateTime FirstWeek => Batches.Min(b => b.ArrivalDate);
        [JsonIgnore]
        public DateTime LastWeek => Batches.Max(b => b.BatchEnd);
        /// <summary>
        /// Counts weeks inclusively. The cast applies to TotalDays before the integer division, so
        /// a 20-day span gives 20 / 7 + 1 = 3.
        /// </summary>
        [JsonIgnore]
        public int PlanWeeks => (int)(LastWeek - FirstWeek).TotalDays / 7 + 1;

        [JsonIgnore]
        public string DisplayWeekCommencing => WeekCommencing.ToString("dd MMMM yyyy");

        private List<Batch> _batches;

        [JsonConstructor]
        public FeedPlan(int id, DateTime dateCreated, DateTime lastUpdated, bool isDeleted, int customerID, DateTime weekCommencing, List<Batch> batches)
        : base(id, dateCreated, lastUpdated, isDeleted)
        {
            CustomerID = customerID;
            WeekCommencing = weekCommencing;
            Batches = batches;
        }

        public FeedPlan()
        { ID = NextID(); }

        /// <summary>
        /// Checks customer, week, RelativeBatches and batch count, then requires each batch here to
        /// appear as often in the other plan, in any order. ID and base fields are not compared.
        /// </summary>
        public virtual bool Equals(FeedPlan other)
        {
            if (other is null)
                return false;
            if (this.CustomerID!=other.CustomerID
            || this.WeekCommencing!=other.WeekCommencing
            || this.RelativeBatches!=other.RelativeBatches
            || this.Batches.Count!=other.Batches.Count)
                return false;
            foreach (var batch in this.Batches)
                if (this.Batches.Count(b => b.Equals(batch)) != other.Batches.Count(b => b.Equals(batch)))
                    return false;
            return true;
        }

        public override int GetHashCode()
        {
            return (CustomerID, WeekCommencing, RelativeBatches, Batches.Count).GetHashCode();
        }

        public BaseHeader ExtractHeader() => new FeedPlanHeader()
        {
            ID = this.ID,
            CustomerID = this.CustomerID,
            CustomerName = this.CustomerName,
            WeekCommencing = this.WeekCommencing
        };
    }

    public record FeedPlanHeader : BaseHeader
    {
        public int CustomerID { get; init; }

        public string CustomerName { get; init; } = string.Empty;

        public DateTime WeekCommencing { get; init; }

        [JsonIgnore]
        public string DisplayWeekCommencing => WeekCommencing.ToString("dd MMMM yyyy");
    }
}
