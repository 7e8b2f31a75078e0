/*
 * Reads one news story by its reference from SQL Server and returns it wrapped in an ObjectResult.
 * A single connection serves three reads in a fixed order: the Stories row, then that story's
 * StoryAttachments rows ordered by Position, then media attachments through
 * ReadStoryMediaAttachmentsAsync. The attachment reads run only once a story row has been found.
 * An unknown reference therefore gives a normal result holding null, not an error. Any exception
 * is logged and turned into a result carrying null and a formatted message.
 */
using GaldeLio.MyriadDatabaseCore6.My;
using GaldeLio.MyriadDatabaseCore6.News.Database;
using GaldeLio.MyriadDatabaseCore6.News.Stories;
using System;
using Microsoft.VisualBasic.CompilerServices;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace GaldeLio.MyriadNewsDatabaseCore6.LegacyMyriad4;

public partial class MyriadNewsDatabase4 : INewsDatabase
{
    /// <summary>
    /// Returns the story for storyRef with its attachments, media attachments and words-per-minute
    /// setting filled in. Returns null inside a normal result when no row matches, and null with an
    /// error text when anything throws.
    /// </summary>
    public async Task<GaldeLio.Common6.ObjectResult<Story>> ReadStoryAsync(int storyRef)
    {
        // Stays null unless a Stories row is read; that null both skips the attachment loading and
        // reaches the final result.
        Story story = null;
        try
        {
            // The connection is shared by all three reads and is disposed when this block ends, on
            // success or on error.
            using (SqlConnection connection = await GetNewDbConnectionAsync())
            {
                using (SqlCommand storyCommand = new SqlCommand("SELECT * FROM [Stories] WHERE [Reference] = @ID", connection))
                {
                    storyCommand.Parameters.AddWithValue("@ID", storyRef);
                    using (SqlDataReader storyReader = await GaldeLio.Common6.DatabaseMethods.ExecuteReaderRetryAsync(storyCommand, 5, 250))
                    {
                        // Only the first matching row is used; any further rows with the same
                        // Reference are ignored.
                        if (await storyReader.ReadAsync())
                        {
                            story = new Story();
                            story.Reference = GaldeLio.Common6.DatabaseMethods.SafeItem<int>(storyReader, "Reference", 0);
                            // The fallbacks for GUID, Title, Author and ApprovedBy are the values
                            // the fresh Story already holds, so those fields keep the Story's own
                            // defaults.
                            story.GUID = GaldeLio.Common6.DatabaseMethods.SafeItem(storyReader, "GUID", story.GUID);
                            // SourceReference is read as an int and stored as text, so the int
                            // fallback 0 becomes "0", not an empty string.
                            story.SourceReference = Conversions.ToString(GaldeLio.Common6.DatabaseMethods.SafeItem<int>(storyReader, "SourceReference", 0));
                            story.CreatedDateUtc = GaldeLio.Common6.DatabaseMethods.SafeItem(storyReader, "Created", DateTime.MinValue);
                            story.Category = GaldeLio.Common6.DatabaseMethods.SafeItem<int>(storyReader, "Category", 0);
                            story.Priority = GaldeLio.Common6.DatabaseMethods.SafeItem<int>(storyReader, "Priority", 0);
                            story.HasHighlightWords = GaldeLio.Common6.DatabaseMethods.SafeItem<bool>(storyReader, "HasHighlightWords", defaultValue: false);
                            story.Flags = GaldeLio.Common6.DatabaseMethods.SafeItem<Story.StoryFlagsEnum>(storyReader, "Flags", Story.StoryFlagsEnum.NoFlags);
                            story.Title = GaldeLio.Common6.DatabaseMethods.SafeItem(storyReader, "Title", story.Title);
                            story.Author = GaldeLio.Common6.DatabaseMethods.SafeItem(storyReader, "Author", story.Author);
                            story.ApprovedBy = GaldeLio.Common6.DatabaseMethods.SafeItem(storyReader, "ApprovedBy", story.ApprovedBy);
                            story.Used = GaldeLio.Common6.DatabaseMethods.SafeItem(storyReader, "Used", "");
                            story.HyperLink = GaldeLio.Common6.DatabaseMethods.SafeItem(storyReader, "Hyperlink", "");
                            story.Body = GaldeLio.Common6.DatabaseMethods.SafeItem(storyReader, "Body", "");
                            story.BodyShort = GaldeLio.Common6.DatabaseMethods.SafeItem(storyReader, "BodyShort", "");
                            story.WebTitle = GaldeLio.Common6.DatabaseMethods.SafeItem(storyReader, "WebTitle", "");
                            story.WebSubTitle = GaldeLio.Common6.DatabaseMethods.SafeItem(storyReader, "WebSubTitle", "");
                            story.WebBody = GaldeLio.Common6.DatabaseMethods.SafeItem(storyReader, "WebBody", "");
                            story.WebBodyShort = GaldeLio.Common6.DatabaseMethods.SafeItem(storyReader, "WebBodyShort", "");
                            story.DabBody = GaldeLio.Common6.DatabaseMethods.SafeItem(storyReader, "DABBody", "");
                            story.OutCue = GaldeLio.Common6.DatabaseMethods.SafeItem(storyReader, "OutCue", "");
                            story.Cut = GaldeLio.Common6.DatabaseMethods.SafeItem(storyReader, "Cut", "");
                            story.OriginalAudioFile = GaldeLio.Common6.DatabaseMethods.SafeItem(storyReader, "OriginalAudioFile", "");
                            story.ExternalReference = GaldeLio.Common6.DatabaseMethods.SafeItem(storyReader, "ExternalReference", "");
                            story.Notes = GaldeLio.Common6.DatabaseMethods.SafeItem(storyReader, "Notes", "");
                            // LastModified is read as a string and converted with
                            // Conversions.ToDate, so it goes through Visual Basic date parsing
                            // rather than the reader's own DateTime mapping. A missing or null
                            // value gives DateTime.MinValue, as the other dates do.
                            story.LastModifiedDateUtc = Conversions.ToDate(GaldeLio.Common6.DatabaseMethods.SafeItem(storyReader, "LastModified", (string)null) ?? (object)DateTime.MinValue);
                            story.StartDateUtc = GaldeLio.Common6.DatabaseMethods.SafeItem(storyReader, "StartDate", DateTime.MinValue);
                            story.EndDateUtc = GaldeLio.Common6.DatabaseMethods.SafeItem(storyReader, "EndDate", DateTime.MinValue);
                            // The KillDate column fills DeleteDateUtc.
                            story.DeleteDateUtc = GaldeLio.Common6.DatabaseMethods.SafeItem(storyReader, "KillDate", DateTime.MinValue);
                        }
                    }
                }
                // By this point the story reader has been disposed, which the next command on the
                // same connection needs, since a SqlConnection normally allows only one open
                // reader.
                if (story != null)
                {
                    // Ordering by Position makes AddExistingAttachment receive the image filenames
                    // in their stored order.
                    using (SqlCommand attachmentCommand = new SqlCommand("SELECT * FROM [StoryAttachments] WHERE [StoryReference] = @ID ORDER BY [Position]", connection))
                    {
                        attachmentCommand.Parameters.AddWithValue("@ID", storyRef);
                        using (SqlDataReader attachmentReader = await GaldeLio.Common6.DatabaseMethods.ExecuteReaderRetryAsync(attachmentCommand, 5, 250))
                        {
                            while (await attachmentReader.ReadAsync())
                            {
                                story.AddExistingAttachment(GaldeLio.Common6.DatabaseMethods.SafeItem(attachmentReader, "ImageFilename", ""));
                            }
                        }
                    }
                    // Uses the Reference read from the row and passes the same open connection
                    // rather than opening another.
                    story.MediaAttachments = await ReadStoryMediaAttachmentsAsync(connection, story.Reference);
                    // Words per minute comes from the database settings, not from the story row.
                    story.WordsPerMinute = DatabaseSettings.ReadWordsPerMinute;
                }
            }
        }
        catch (Exception ex)
        {
            // The ProjectData set and clear calls bracket the logging, so the Visual Basic error
            // state is cleared before returning.
            ProjectData.SetProjectError(ex);
            ___BRDebug.AppendException2(ex);
            // The message is built from a resource format with storyRef and the exception text,
            // and the result carries no story.
            GaldeLio.Common6.ObjectResult<Story> errorResult = new GaldeLio.Common6.ObjectResult<Story>(null, string.Format(GaldeLio.MyriadNewsDatabaseCore6.My.Resources.NewsResources.CouldNotReadStoryReferenceValueErrorText, storyRef, ex.Message));
            ProjectData.ClearProjectError();
            return errorResult;
        }
        // Also reached when no row matched, giving a result with a null story rather than an
        // error.
        return new GaldeLio.Common6.ObjectResult<Story>(story);
    }
}
