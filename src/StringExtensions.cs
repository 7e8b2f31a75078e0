using Microsoft.VisualBasic;

namespace GaldeLio.MyriadNewsDatabaseCore6;

/// <summary>
/// Visual Basic's Left and Mid: Mid counts from 1, and both are safe on short strings.
/// </summary>
internal static class StringExtensions
{
    public static string Left(this string value, int length) => Strings.Left(value, length);

    public static string Mid(this string value, int start) => Strings.Mid(value, start);
}
