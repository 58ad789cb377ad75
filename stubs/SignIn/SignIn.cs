// Stand-in for the social network's sign-in SDK, which can't be had here. Login answers the account
// id set in the SIGNIN_ACCOUNT environment variable, or null (cancelled) when none is set.
public static class SignIn
{
    public static string conta;

    public static string Login()
    {
        string id = System.Environment.GetEnvironmentVariable("SIGNIN_ACCOUNT");
        conta = string.IsNullOrEmpty(id) ? null : id;
        return conta;
    }

    public static void LogOut()
    {
        conta = null;
    }
}
