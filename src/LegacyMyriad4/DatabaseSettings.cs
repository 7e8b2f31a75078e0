namespace GaldeLio.MyriadNewsDatabaseCore6.LegacyMyriad4;

/// <summary>
/// Settings kept for the whole database rather than for each story.
/// </summary>
public class DatabaseSettings
{
    public int ReadWordsPerMinute { get; set; }
}
