// Stand-in for the maker's package GaldeLio.MyriadDatabaseCore6; called members only.
namespace GaldeLio.MyriadDatabaseCore6.News.Bulletins;

public class Bulletin : NewsItemBase
{
}
