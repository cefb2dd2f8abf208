// Stand-in for the maker's MjLibWinform library: the maker's apps that ValtaVex converts between.
namespace MjLibWinform
{
    public enum MjApps
    {
        천년경영CS,
        천년경영2,
        천년경영3CS,
        천년경영3,
    }
}
