/*
 * Declares plain field holders for login credentials; DemoUserInfo adds email and group fields to
 * them.
 */
namespace DradaRex.Net.Tcp
{
    class LoginInfo
    {
        public string Login;
        public string Password;
    }

    class DemoUserInfo
    {
        public string Login;
        public string Password;
        public string Email;
        public string Group;
    }
}
