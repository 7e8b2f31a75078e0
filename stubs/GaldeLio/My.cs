// Stand-in for the maker's package GaldeLio.MyriadDatabaseCore6; called members only.
using System;

namespace GaldeLio.MyriadDatabaseCore6.My;

public static class ___BRDebug
{
    /// <summary>
    /// Errors go to standard error, where whoever runs the program sees them.
    /// </summary>
    public static void AppendException2(Exception exception) => Console.Error.WriteLine(exception);
}
