using GaldeLio.MyriadDatabaseCore6.News.Enums;
using GaldeLio.MyriadNewsDatabaseCore6.Database;
using Xunit;

namespace GaldeLio.MyriadNewsDatabaseCore6.Tests;

public class EventTypesTests
{
    [Fact]
    public void CategoryHandlerGetsTheStep()
    {
        HousekeepingEventArgs received = null;
        NewsDatabase.HouseKeepingCategoryEventHandler handler = (sender, e) => received = e;

        // The cast gives an enum value without naming a member.
        handler(new NewsDatabase(), new HousekeepingEventArgs((NewsItemTypeEnum)1, 7, "Purge"));

        // The three-argument constructor leaves Exception null.
        Assert.Equal(((NewsItemTypeEnum)1, 7, "Purge", null), (received.ItemType, received.Category, received.Action, received.Exception));
    }
}
