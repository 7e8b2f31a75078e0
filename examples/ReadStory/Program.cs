// Prints stories from the legacy database: ReadStory "<connection string>" <reference>...
using System;
using System.Linq;
using GaldeLio.MyriadNewsDatabaseCore6.LegacyMyriad4;
using GaldeLio.MyriadNewsDatabaseCore6.Stories;

// The 180 given here comes back as each story's WordsPerMinute, as the tests show.
MyriadNewsDatabase4 database = new MyriadNewsDatabase4(args[0], new DatabaseSettings { ReadWordsPerMinute = 180 });
// A reference that is not a whole number throws FormatException and stops the run.
foreach (int reference in args.Skip(1).Select(int.Parse))
{
    var result = await database.ReadStoryAsync(reference);
    var story = result.Value;
    // A missing reference gives a null story with no error message, so "no story" is printed.
    if (story == null)
    {
        Console.WriteLine($"{reference}: {result.ErrorMessage ?? "no story"}");
        continue;
    }
    Console.WriteLine($"{story.Reference}: {story.Title} by {story.Author}; category {story.Category}, priority {story.Priority}, flags {story.Flags}");
    Console.WriteLine($"Created {story.CreatedDateUtc}, last modified {story.LastModifiedDateUtc}; {story.WordsPerMinute} words a minute");
    Console.WriteLine(story.Body);
    Console.WriteLine($"Images: {string.Join(", ", story.Attachments)}; media: {string.Join(", ", story.MediaAttachments)}");
    NewsMLItem item = new NewsMLItem();
    // Blank names add no file, so a story without audio lists only images.
    item.AddAudioFile(story.OriginalAudioFile);
    story.Attachments.ForEach(item.AddImageFile);
    // Audio files are listed before images.
    foreach (RemoteAttachment file in item.AudioFiles.Concat(item.ImageFiles))
    {
        Console.WriteLine($"  {file.RemoteLocation} ({file.MimeType})");
    }
}
