namespace GaldeLio.MyriadNewsDatabaseCore6;

public static class NewsDbCoreShared
{
    /// <summary>
    /// Wire items name their attachments by file alone, so the extension (with its dot, in any
    /// case) decides the MIME type; an unknown one is stored as plain bytes.
    /// </summary>
    public static string MimeTypeFromExtension(string ext)
    {
        return ext?.ToLowerInvariant() switch
        {
            ".mp3" => "audio/mpeg",
            ".wav" => "audio/wav",
            ".ogg" => "audio/ogg",
            ".m4a" => "audio/mp4",
            ".aac" => "audio/aac",
            ".jpg" or ".jpeg" => "image/jpeg",
            ".png" => "image/png",
            ".gif" => "image/gif",
            ".bmp" => "image/bmp",
            ".tif" or ".tiff" => "image/tiff",
            _ => "application/octet-stream"
        };
    }
}
