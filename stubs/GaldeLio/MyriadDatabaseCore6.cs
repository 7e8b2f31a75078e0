// Stand-in for the maker's package GaldeLio.MyriadDatabaseCore6; called members only.
using System;

namespace GaldeLio.MyriadDatabaseCore6;

/// <summary>
/// Carries the one item an event is about.
/// </summary>
public class UnitaryEventArgs<T>(T item) : EventArgs
{
    public T Item { get; } = item;
}
