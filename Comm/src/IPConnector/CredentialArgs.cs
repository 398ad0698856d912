/*
 * Credential arguments on ArgItem: user name, user identifier and password strings.
 */
namespace Comm.IPConnector
{
    public class CredentialArgs : ArgItem
    {
        public string Username { get; set; }
        public string Useruid { get; set; }
        public string Password { get; set; }

        public CredentialArgs() { }

    }
}
