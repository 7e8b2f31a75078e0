/*
 * Holds one story's text, web variants, dates and metadata as plain settable properties, plus
 * separate lists of audio and image attachments. The add methods trim a leading relative or
 * file-URI prefix from an href and derive a MIME type from the file extension. Blank hrefs are
 * ignored.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace GaldeLio.MyriadNewsDatabaseCore6.Stories;

[DebuggerDisplay("{" + nameof(Title) + "}")]
public class NewsMLItem
{
    /// <summary>
    /// Readonly and exposed only through getters, so callers can add to or clear the lists but
    /// never replace them.
    /// </summary>
    private readonly List<RemoteAttachment> _AudioFiles;
    private readonly List<RemoteAttachment> _ImageFiles;

    public NewsMLItem()
    {
        // New items start at priority 1 with an empty keyword list; Keywords stays settable, so it
        // can later be replaced or nulled.
        Priority = 1;
        Keywords = new List<string>();

        _AudioFiles = new List<RemoteAttachment>();
        _ImageFiles = new List<RemoteAttachment>();
    }

    public string Title { get; set; }
    public string Author { get; set; }
    public DateTime CreateDateUtc { get; set; }
    public string XmlDate { get; set; }
    public string ExternalRef { get; set; }
    public int Priority { get; set; }
    public string PriorityText { get; set; }
    public string OutWords { get; set; }
    public string Category { get; set; }
    public string Body { get; set; }
    public List<string> Keywords { get; set; }
    public string WebTitle { get; set; }
    public string WebSubTitle { get; set; }
    public string WebBody { get; set; }
    public string WebBodyShort { get; set; }
    public string Guid { get; set; }
    public string SourceReference { get; set; }
    public string HasHighlightWords { get; set; }
    public int Flags { get; set; }
    public string Hyperlink { get; set; }
    public string BodyShort { get; set; }
    public string DabBody { get; set; }
    public string OutCue { get; set; }
    public string Cut { get; set; }
    public string OriginalAudioFile { get; set; }
    public string ExternalReference { get; set; }
    public string Notes { get; set; }
    public DateTime? StartDateUtc { get; set; }
    public DateTime? EndDateUtc { get; set; }
    public DateTime? DeleteDateUtc { get; set; }
    public bool HasPSquaredCustomFields { get; set; }
    public List<RemoteAttachment> AudioFiles => _AudioFiles;
    public List<RemoteAttachment> ImageFiles => _ImageFiles;

    public void AddAudioFile(string href)
    {
        if (String.IsNullOrWhiteSpace(href)) 
            return;

        if (href.Left(2) == "./")
            href = href.Mid(3);
        else if (href.Left(1) == "/")
            href = href.Mid(2);
        else if (href.Left(8).ToLower() == "file:///")
            href = href.Mid(9);

        // Path.GetExtension keeps the dot, e.g. ".mp3", and yields an empty string when there is
        // none.
        var ext = Path.GetExtension(href);

        _AudioFiles.Add(new RemoteAttachment() { RemoteLocation = href, MimeType = NewsDbCoreShared.MimeTypeFromExtension(ext) });
    }

    public void AddImageFile(string href)
    {
        if (String.IsNullOrWhiteSpace(href)) 
            return;

        // Same prefix trimming as for audio, so both attachment lists hold hrefs in the same form.
        if (href.Left(2) == "./")
            href = href.Mid(3);
        else if (href.Left(1) == "/")
            href = href.Mid(2);
        else if (href.Left(8).ToLower() == "file:///")
            href = href.Mid(9);

        var ext = Path.GetExtension(href);

        _ImageFiles.Add(new RemoteAttachment() { RemoteLocation = href, MimeType = NewsDbCoreShared.MimeTypeFromExtension(ext) });
    }
}
