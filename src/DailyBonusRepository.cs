using System;
using System.Globalization;

namespace FourPics
{
    public class DailyBonusRepository : RepositoryBase<DailyBonusRepository>
    {
        // The time of the last collection, kept as a string of DateTime ticks.
        private const string LastCollectedAtKey = "st2-daily-bonus";

        // Null when the bonus was never collected.
        public DateTime? GetLastCollectedAt()
        {
            var lastCollectedAt = Get<string>(LastCollectedAtKey);
            if (lastCollectedAt == null)
            {
                return null;
            }
            return new DateTime(long.Parse(lastCollectedAt, CultureInfo.InvariantCulture));
        }

        public void SaveLastCollectedAt(DateTime collectedAt)
        {
            Save(collectedAt.Ticks.ToString(CultureInfo.InvariantCulture), LastCollectedAtKey);
            CommitChanges();
        }
    }
}
