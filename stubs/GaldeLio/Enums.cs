// Stand-in for the maker's package GaldeLio.MyriadDatabaseCore6; called members only.
namespace GaldeLio.MyriadDatabaseCore6.News.Enums;

public enum NewsItemTypeEnum
{
}
