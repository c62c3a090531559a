// Stand-in for the application server's user credentials, which can't be had here: it keeps
// the account that it is given.
namespace GrassValley.Mseries.Security
{
    public class UserCredentials2
    {
        public UserCredentials2(string name, string password, string domain, bool domainAccount)
        {
            Name = name;
            ClearPassword = password;
            ClearDomain = domain;
        }

        public string Name { get; private set; }
        public string ClearPassword { get; private set; }
        public string ClearDomain { get; private set; }
    }
}
