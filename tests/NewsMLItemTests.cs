using System.Linq;
using GaldeLio.MyriadNewsDatabaseCore6.Stories;
using Xunit;

namespace GaldeLio.MyriadNewsDatabaseCore6.Tests;

public class NewsMLItemTests
{
    [Fact]
    public void AddFilesCleansHrefsAndSetsMimeTypes()
    {
        NewsMLItem item = new NewsMLItem();
        // The leading "./" is removed, and the upper-case extension still maps to audio/mpeg.
        item.AddAudioFile("./audio/clip.MP3");
        // Whitespace-only names are skipped, so only one audio file remains.
        item.AddAudioFile(" ");
        item.AddImageFile("/images/photo.jpg");
        item.AddImageFile("FILE:///images/chart.png");
        // An unknown extension falls back to application/octet-stream.
        item.AddImageFile("notes.txt");
        // Null names are skipped too.
        item.AddImageFile(null);

        RemoteAttachment audio = Assert.Single(item.AudioFiles);
        Assert.Equal(("audio/clip.MP3", "audio/mpeg"), (audio.RemoteLocation, audio.MimeType));
        Assert.Equal(
            new[] { ("images/photo.jpg", "image/jpeg"), ("images/chart.png", "image/png"), ("notes.txt", "application/octet-stream") },
            item.ImageFiles.Select(file => (file.RemoteLocation, file.MimeType)));
    }
}
