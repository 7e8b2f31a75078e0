// Stand-in for the maker's package GaldeLio.Common6; called members only.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Microsoft.VisualBasic.CompilerServices;

namespace GaldeLio.Common6;

/// <summary>
/// A value, or the message of the error that kept it from being had, so callers need not catch.
/// </summary>
public class ObjectResult<T>(T value, string errorMessage = null)
{
    public T Value { get; } = value;

    public string ErrorMessage { get; } = errorMessage;
}

public static class DatabaseMethods
{
    /// <summary>
    /// Retries a reader that failed, waiting between tries, and throws the last try's error.
    /// </summary>
    public static async Task<SqlDataReader> ExecuteReaderRetryAsync(SqlCommand command, int attempts, int delayMilliseconds)
    {
        for (int attempt = 1; ; attempt++)
        {
            try
            {
                return await command.ExecuteReaderAsync();
            }
            catch (Exception) when (attempt < attempts)
            {
                await Task.Delay(delayMilliseconds);
            }
        }
    }

    /// <summary>
    /// The column's value as T, or defaultValue where the column is missing or null, so that old
    /// schemas can still be read.
    /// </summary>
    public static T SafeItem<T>(IDataRecord record, string column, T defaultValue)
    {
        for (int i = 0; i < record.FieldCount; i++)
        {
            if (string.Equals(record.GetName(i), column, StringComparison.OrdinalIgnoreCase))
            {
                return record.IsDBNull(i) ? defaultValue : (T)Conversions.ChangeType(record.GetValue(i), typeof(T));
            }
        }
        return defaultValue;
    }
}
