/*
 * Builds localized timer text from a TimeSpan or a count of seconds, choosing the format key by
 * the largest whole unit present. Each format string is fetched through a property that asks the
 * Locator again on every access.
 */
using Localization;
using ServiceLocator;

public class TextUtils
{
    [Inject]
    private static LocalizationManager LocalizationManager => Locator.GetService<LocalizationManager>();

    public static string TimeSpanToTextLocalized(System.TimeSpan ts)
    {
        // Shows the largest unit, plus the next unit only if it is nonzero, and drops anything
        // smaller. For example, 90061 seconds (1 d 1 h 1 m 1 s) gives DaysAndHours with 1 and 1,
        // and 86460 seconds gives Days with 1.
        if (ts.TotalDays >= 1)
        {
            if (ts.Hours <= 0)
            {
                return string.Format(LocalizationManager.GetValue("TimerFormat.Days"), ts.Days);
            }

            return string.Format(LocalizationManager.GetValue("TimerFormat.DaysAndHours"), ts.Days, ts.Hours);
        }

        if (ts.TotalHours >= 1)
        {
            if (ts.Minutes <= 0)
            {
                return string.Format(LocalizationManager.GetValue("TimerFormat.Hours"), ts.Hours);
            }

            return string.Format(LocalizationManager.GetValue("TimerFormat.HoursAndMinutes"), ts.Hours, ts.Minutes);
        }

        if (ts.Minutes >= 1)
        {
            if (ts.Seconds <= 0)
            {
                return string.Format(LocalizationManager.GetValue("TimerFormat.Minutes"), ts.Minutes);
            }

            return string.Format(LocalizationManager.GetValue("TimerFormat.MinutesAndSeconds"), ts.Minutes, ts.Seconds);
        }

        // Zero and negative spans also end here, passing ts.Seconds, which is 0 or negative, to
        // the Seconds format.
        return string.Format(LocalizationManager.GetValue("TimerFormat.Seconds"), ts.Seconds);
    }

    public static string SecondsToTextLocalized(int seconds)
    {
        return TimeSpanToTextLocalized(new System.TimeSpan(0, 0, seconds));
    }
    
    public static string GetLocalizedTime(int seconds)
    {
        var ts = new System.TimeSpan(0, 0, seconds);

        // Unlike TimeSpanToTextLocalized, this always passes every lower unit, even a zero one;
        // for example, 3725 seconds gives HHMMSS with 1, 2 and 5.
        if (1 <= ts.TotalDays)
            return string.Format(LocalizationManager.GetValue("TimerFormat.DDHHMM"), ts.Days, ts.Hours, ts.Minutes);
        if (1 <= ts.TotalHours)
            return string.Format(LocalizationManager.GetValue("TimerFormat.HHMMSS"), ts.Hours, ts.Minutes, ts.Seconds);
        if (1 <= ts.TotalMinutes)
            return string.Format(LocalizationManager.GetValue("TimerFormat.MMSS"), ts.Minutes, ts.Seconds);
        return string.Format(LocalizationManager.GetValue("TimerFormat.Seconds"), ts.Seconds);
    }
}
