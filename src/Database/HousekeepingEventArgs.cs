/*
 * Carries the item type, category number, action text and an optional exception for events raised
 * during housekeeping of one category.
 */
using System;
using GaldeLio.MyriadDatabaseCore6.News.Enums;

namespace GaldeLio.MyriadNewsDatabaseCore6.Database;

public class HousekeepingEventArgs(
    NewsItemTypeEnum itemType,
    int category,
    string action,
    Exception exception = null)
    : EventArgs
{
    public NewsItemTypeEnum ItemType { get; } = itemType;

    public int Category { get; } = category;

    public string Action { get; } = action;

    public Exception Exception { get; } = exception;
}
