using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace GaldeLio.MyriadNewsDatabaseCore6.LegacyMyriad4;

public partial class MyriadNewsDatabase4
{
    private readonly string _ConnectionString;

    /// <summary>
    /// Each read opens its own connection from the string, so one instance serves concurrent callers.
    /// </summary>
    public MyriadNewsDatabase4(string connectionString, DatabaseSettings databaseSettings)
    {
        _ConnectionString = connectionString;
        DatabaseSettings = databaseSettings;
    }

    public DatabaseSettings DatabaseSettings { get; }

    /// <summary>
    /// The caller owns the opened connection and must dispose it.
    /// </summary>
    private async Task<SqlConnection> GetNewDbConnectionAsync()
    {
        SqlConnection connection = new SqlConnection(_ConnectionString);
        await connection.OpenAsync();
        return connection;
    }

    /// <summary>
    /// Media file names of a story, in their saved Position order.
    /// </summary>
    private async Task<List<string>> ReadStoryMediaAttachmentsAsync(SqlConnection connection, int storyRef)
    {
        List<string> mediaAttachments = new List<string>();
        // Without ORDER BY the server may return rows in any order, and the list would lose the
        // saved Position order.
        using (SqlCommand command = new SqlCommand("SELECT * FROM [StoryMediaAttachments] WHERE [StoryReference] = @ID ORDER BY [Position]", connection))
        {
            // The reference is passed as a parameter rather than joined into the SQL text.
            command.Parameters.AddWithValue("@ID", storyRef);
            using (SqlDataReader reader = await GaldeLio.Common6.DatabaseMethods.ExecuteReaderRetryAsync(command, 5, 250))
            {
                while (await reader.ReadAsync())
                {
                    mediaAttachments.Add(GaldeLio.Common6.DatabaseMethods.SafeItem(reader, "MediaFilename", ""));
                }
            }
        }
        // A story without media gives an empty list, never null.
        return mediaAttachments;
    }
}
