/*
 * Plain data holder for a demo account's login, password, email and group.
 */
namespace DradaRex.Net.Tcp
{
	class DemoUserInfo
	{
		public string Login;
		public string Password;
		public string Email;
		public string Group;
	}
}
