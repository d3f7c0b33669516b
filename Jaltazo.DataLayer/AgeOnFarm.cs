/*
 * Represents a bird's age in whole weeks on arrival, with a stored label and a proposal wording.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace Jaltazo.DataLayer

{
    public record AgeOnFarm
    {
        /// <summary>
        /// Yields noWeeks values, week 0 then 1 to noWeeks - 1, so 3 gives 0, 1, 2; below 1,
        /// Enumerable.Range throws once enumeration gets past week 0.
        /// </summary>
        public static IEnumerable<AgeOnFarm> List(int noWeeks)
        {
            yield return new AgeOnFarm(0);
            foreach (var i in Enumerable.Range(1, noWeeks - 1))
                yield return new AgeOnFarm(i);
        }

        public int Week { get; }

        public string Name{ get; }

        [JsonIgnore]
        public string ProposalText => Week switch
        {
            0 => "day old",
            _ => $"{Week}-{Week + 1} weeks"
        };

        public AgeOnFarm(int week)
        {
            Week = week;
            // Week 3 gets "3/4 weeks" here and "3-4 weeks" from ProposalText.
            Name = week == 0 ? "One Day" : $"{week}/{week + 1} weeks";
        }

        public AgeOnFarm(int week, string name) => (Week, Name) = (week, name);
    }
}
