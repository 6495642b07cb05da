// Stand-in for the sign-in service (Google Play Games): the BasicApi namespace, of which the code calls nothing.
namespace GooglePlayGames.BasicApi
{
    public enum SignInStatus
    {
        Success,
        Canceled,
        Failed
    }
}
