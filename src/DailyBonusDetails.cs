using System;

namespace FourPics
{
    public class DailyBonusDetails
    {
        // Zero while the bonus is available.
        public TimeSpan TimeToNext { get; set; }

        public string NextInString { get; set; }
    }
}
