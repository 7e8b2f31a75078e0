// Stand-in for the maker's package GaldeLio.MyriadDatabaseCore6; called members only.
using System;
using System.Collections.Generic;

namespace GaldeLio.MyriadDatabaseCore6.News.Stories;

public class Story : NewsItemBase
{
    [Flags]
    public enum StoryFlagsEnum
    {
        NoFlags = 0
    }

    public int Reference { get; set; }
    public string GUID { get; set; } = Guid.NewGuid().ToString();
    public string SourceReference { get; set; }
    public DateTime CreatedDateUtc { get; set; }
    public int Category { get; set; }
    public int Priority { get; set; }
    public bool HasHighlightWords { get; set; }
    public StoryFlagsEnum Flags { get; set; }
    public string Title { get; set; } = "";
    public string Author { get; set; } = "";
    public string ApprovedBy { get; set; } = "";
    public string Used { get; set; }
    public string HyperLink { get; set; }
    public string Body { get; set; }
    public string BodyShort { get; set; }
    public string WebTitle { get; set; }
    public string WebSubTitle { get; set; }
    public string WebBody { get; set; }
    public string WebBodyShort { get; set; }
    public string DabBody { get; set; }
    public string OutCue { get; set; }
    public string Cut { get; set; }
    public string OriginalAudioFile { get; set; }
    public string ExternalReference { get; set; }
    public string Notes { get; set; }
    public DateTime LastModifiedDateUtc { get; set; }
    public DateTime StartDateUtc { get; set; }
    public DateTime EndDateUtc { get; set; }
    public DateTime DeleteDateUtc { get; set; }
    public List<string> MediaAttachments { get; set; }
    public float WordsPerMinute { get; set; }
    /// <summary>
    /// Image file names in the order they were added.
    /// </summary>
    public List<string> Attachments { get; } = new List<string>();

    public void AddExistingAttachment(string filename) => Attachments.Add(filename);
}
