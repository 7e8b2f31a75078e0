using System;
using System.IO;
using System.Threading.Tasks;
using GaldeLio.MyriadNewsDatabaseCore6.LegacyMyriad4;
using GaldeLio.MyriadNewsDatabaseCore6.My.Resources;
using SqlServerStandIn;
using Xunit;

namespace GaldeLio.MyriadNewsDatabaseCore6.Tests;

public class ReadStoryTests
{
    private static MyriadNewsDatabase4 StartDatabase(params string[] scripts)
    {
        // Port 0 lets the server pick a free port, and Start returns the one it chose.
        int port = new TdsServer(scripts).Start(0);
        return new MyriadNewsDatabase4($"Server=127.0.0.1,{port};User ID=test;Password=test", new DatabaseSettings { ReadWordsPerMinute = 180 });
    }

    [Fact]
    public async Task ReadsStoryWithAttachmentsInPositionOrder()
    {
        MyriadNewsDatabase4 database = StartDatabase(File.ReadAllText("LegacyMyriad4Schema.sql"), """
            INSERT INTO [Stories] ([Reference], [SourceReference], [Created], [Priority], [HasHighlightWords], [Flags], [Title], [LastModified])
            VALUES (42, 7, '2026-12-01 09:30:00', 2, 1, 5, 'Flood warning', '2026-12-01 10:15:30'),
                (43, 0, NULL, 0, 0, 0, 'Undated', NULL);
            INSERT INTO [StoryAttachments] VALUES (42, 2, 'second.jpg'), (42, 1, 'first.jpg'), (43, 1, 'other.jpg');
            INSERT INTO [StoryMediaAttachments] VALUES (42, 1, 'report.mp3');
            """);

        var story = (await database.ReadStoryAsync(42)).Value;
        // A missing reference is not an error: Value and ErrorMessage are both null.
        var missing = await database.ReadStoryAsync(99);
        var undated = await database.ReadStoryAsync(43);

        // The integer SourceReference 7 comes back as the string "7", and the missing Author comes
        // back as "".
        Assert.Equal((42, "7", 2, true, 5, "Flood warning", "", 180f), (story.Reference, story.SourceReference, story.Priority, story.HasHighlightWords, (int)story.Flags, story.Title, story.Author, story.WordsPerMinute));
        Assert.Equal((new DateTime(2026, 12, 1, 9, 30, 0), new DateTime(2026, 12, 1, 10, 15, 30)), (story.CreatedDateUtc, story.LastModifiedDateUtc));
        Assert.Equal(new[] { "first.jpg", "second.jpg" }, story.Attachments);
        Assert.Equal(new[] { "report.mp3" }, story.MediaAttachments);
        Assert.Equal((null, null), (missing.Value, missing.ErrorMessage));
        // A NULL LastModified reads as DateTime.MinValue, and a null story would fail this as
        // null.
        Assert.Equal((DateTime.MinValue, null), (undated.Value?.LastModifiedDateUtc, undated.ErrorMessage));
    }

    [Fact]
    public async Task FailureGivesErrorResult()
    {
        // With no scripts there are no tables, so the read fails and the message carries the
        // reference and the server's error text.
        var result = await StartDatabase().ReadStoryAsync(42);

        Assert.Null(result.Value);
        Assert.Equal(string.Format(NewsResources.CouldNotReadStoryReferenceValueErrorText, 42, "SQLite Error 1: 'no such table: Stories'."), result.ErrorMessage);
    }
}
