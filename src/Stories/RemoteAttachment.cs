namespace GaldeLio.MyriadNewsDatabaseCore6.Stories;

/// <summary>
/// A file that a wire item points at, with the MIME type it is to be fetched and stored as.
/// </summary>
public class RemoteAttachment
{
    public string RemoteLocation { get; set; }
    public string MimeType { get; set; }
}
