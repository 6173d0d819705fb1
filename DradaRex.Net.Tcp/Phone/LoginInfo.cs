/*
 * Plain data holder pairing a login name with its password string.
 */
namespace DradaRex.Net.Tcp
{
	class LoginInfo
	{
		public string Login;
		public string Password;
	}
}
