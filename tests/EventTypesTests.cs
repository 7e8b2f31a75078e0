using System;
using GaldeLio.MyriadDatabaseCore6.News.Enums;
using GaldeLio.MyriadNewsDatabaseCore6.Database;
using Xunit;

namespace GaldeLio.MyriadNewsDatabaseCore6.Tests;

public class EventTypesTests
{
    [Fact]
    public void HousekeepingCategoryHandlerReceivesTheStep()
    {
        HousekeepingEventArgs received = null;
        NewsDatabase.HouseKeepingCategoryEventHandler handler = (sender, e) => received = e;
        InvalidOperationException failure = new InvalidOperationException("purge failed");

        handler(new NewsDatabase(), new HousekeepingEventArgs((NewsItemTypeEnum)1, 7, "Purge", failure));

        Assert.Equal(((NewsItemTypeEnum)1, 7, "Purge", (Exception)failure), (received.ItemType, received.Category, received.Action, received.Exception));
        Assert.Null(new HousekeepingEventArgs(default, 7, "Purge").Exception);
    }
}
