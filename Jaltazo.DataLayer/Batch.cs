/*
 * Describes one delivery of birds and its week-by-week feed. It works out the feed needed in a
 * given week, the cost per bird and the display text. Species names come from DB.Species on each
 * read, and equality compares the weekly entries regardless of their order.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace Jaltazo.DataLayer

{
    public record Batch
    {
        public int Week { get; init; }
        public DateTime ArrivalDate { get; init; }
        public int Birds { get; init; }
        public int SpeciesID { get; init; }
        private int _ageOnFarm;
        public int AgeOnFarm { get => _ageOnFarm; init { _ageOnFarm = value; _displayAgeOnFarm = null; } }
        public int WeeksToFeed { get; init; }
 
        private List<BatchWeek>? _batchWeeks;
        public List<BatchWeek> BatchWeeks { get => _batchWeeks ??= new(); init => _batchWeeks = value; }

        // display calculated values

        [JsonIgnore]
        public string DisplayArrivalDate => ArrivalDate.ToString("dd MMMM yyyy");

        private string? SpeciesName
        {
            get
            {
                var species = DB.Species.Get(SpeciesID);
                return species is null ? "Species not found" : species.Name;
            }
        }

        [JsonIgnore]
        public string DisplayBirds => $"{Birds:#,###,##0} {SpeciesName}";

        private string? _displayAgeOnFarm;
        [JsonIgnore]
        public string DisplayAgeOnFarm => _displayAgeOnFarm ??= new AgeOnFarm(AgeOnFarm).Name;

        /// <summary>
        /// Sums PerBird over all weeks, divides by 100 and formats the result as currency in the
        /// current culture.
        /// </summary>
        [JsonIgnore]
        public string CostPerBird => (BatchWeeks.Sum(bw => bw.PerBird)/100M).ToString("C");

        /// <summary>
        /// The start of the last fed week: an arrival on 1 March with WeeksToFeed 4 gives 22 March.
        /// </summary>
        [JsonIgnore]
        public DateTime BatchEnd => ArrivalDate.AddDays((WeeksToFeed - 1) * 7);

        public virtual bool Equals(Batch? other)
        {
            if (other == null) return false;

            if (Week != other.Week) return false;

            if (ArrivalDate != other.ArrivalDate) return false;

            if (Birds != other.Birds) return false;

            if (SpeciesID != other.SpeciesID) return false;

            if (AgeOnFarm != other.AgeOnFarm) return false;

            if (WeeksToFeed != other.WeeksToFeed) return false;

            // The counts must match first, because the loop below only checks that each entry of
            // this batch appears as often in the other.
            if (BatchWeeks.Count != other.BatchWeeks.Count) return false;

            foreach (var bw in BatchWeeks)
                if(BatchWeeks.Count(bw.Equals) != other.BatchWeeks.Count(bw.Equals)) return false;

            return true;
        }

        public override int GetHashCode() => (Week, ArrivalDate, Birds, SpeciesID, AgeOnFarm, WeeksToFeed, BatchWeeks.Count).GetHashCode();

        public FeedQuantity FeedRequirements(DateTime week)
        {
            if(week < ArrivalDate || week > BatchEnd)
                return FeedQuantity.Empty;

            // The number of whole weeks since arrival picks the entry: 15 March for a 1 March
            // arrival is 14 days, which is week 2, so BatchWeeks[2].
            var weekNumber = (int)(week - ArrivalDate).TotalDays / 7;

            return BatchWeeks[weekNumber].FeedRequirement(Birds);
        }
        public ProposalBatch ToProposalBatch()
        {
            return new ProposalBatch(
                Birds,
                SpeciesName,
                AgeOnFarm,
                WeeksToFeed
                );
        }

        /// <summary>
        /// Returns a copy whose arrival is Week weeks after weekCommencing; Week 2 moves it 14 days
        /// on.
        /// </summary>
        public Batch UpdateArrivalDate(DateTime weekCommencing)
        {
            return this with { ArrivalDate = weekCommencing.AddDays(Week * 7) };
        }
    }
}
