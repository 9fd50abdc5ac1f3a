/*
 * Grants a fixed coin bonus at most once per 24 hours and reports the time until the next one from
 * the stored time of the last collection.
 */
using System;

namespace FourPics
{
    public class DailyBonusManager : Singleton<DailyBonusManager>
    {
        /// <summary>
        /// Coins added for each collection.
        /// </summary>
        public const int BonusCoins = 7;
        private static readonly TimeSpan TimeBetweenBonuses = TimeSpan.FromHours(24);

        public bool IsDailyBonusAvailable => GetTimeToNext() == TimeSpan.Zero;

        public void CollectDailyBonus()
        {
            if (!IsDailyBonusAvailable)
            {
                // An early call does nothing, so a double tap grants the bonus once.
                return;
            }

            var progress = ProgressManager.Instance.GetProgress();
            progress.Coins += BonusCoins;
            // The coins are saved before the time is stored, so the bonus stays available until
            // its coins are in.
            progress.Save();

            DailyBonusRepository.Instance.SaveLastCollectedAt(DateTime.Now);
        }

        public DailyBonusDetails GetDailyBonusDetails()
        {
            var timeToNext = GetTimeToNext();
            return new DailyBonusDetails
            {
                TimeToNext = timeToNext,
                NextInString = LocalizationManager.Instance.GetNextBonusInString(timeToNext)
            };
        }

        // Zero when the bonus was never collected or 24 hours have passed since it last was.
        private TimeSpan GetTimeToNext()
        {
            var lastCollectedAt = DailyBonusRepository.Instance.GetLastCollectedAt();
            if (!lastCollectedAt.HasValue)
            {
                return TimeSpan.Zero;
            }

            // Local time: collected at 10:00, the next bonus is due at 10:00 the next day, so at
            // 08:00 that day 2 hours remain.
            var timeToNext = lastCollectedAt.Value + TimeBetweenBonuses - DateTime.Now;
            return timeToNext > TimeSpan.Zero ? timeToNext : TimeSpan.Zero;
        }
    }
}
