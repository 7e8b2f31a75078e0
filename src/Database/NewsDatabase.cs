/*
 * Declares the change-notification event and the delegate signatures for item deletion, bulletin
 * saves, story writes and housekeeping progress on this partial class. The per-category
 * housekeeping handler takes HousekeepingEventArgs; the start and finish handlers take plain
 * EventArgs.
 */
using System;
using System.ComponentModel;
using GaldeLio.MyriadDatabaseCore6;
using GaldeLio.MyriadDatabaseCore6.News;
using GaldeLio.MyriadDatabaseCore6.News.Bulletins;
using GaldeLio.MyriadDatabaseCore6.News.Database;

namespace GaldeLio.MyriadNewsDatabaseCore6.Database;

public partial class NewsDatabase : INotifyPropertyChanged, INewsDatabase
{
    public event PropertyChangedEventHandler PropertyChanged;

    public delegate void ItemDeletedEventHandler(object sender, UnitaryEventArgs<NewsItemBase> e);
    public delegate void BulletinSavedEventHandler(object sender, UnitaryEventArgs<Bulletin> e);
    public delegate void StoryWrittenEventHandler(object sender, UnitaryEventArgs<NewsItemBase> e);
    public delegate void HouseKeepingStartedEventHandler(object sender, EventArgs e);
    public delegate void HouseKeepingFinishedEventHandler(object sender, EventArgs e);
    public delegate void HouseKeepingCategoryEventHandler(object sender, HousekeepingEventArgs e);
}
