/*
 * Holds the mail server, whether it uses authentication, and the username and password that
 * updateEmailSettings writes.
 */
namespace normeto.libs
{
	public class Email
	{
		public bool auth;

		public string password;

		public string server;

		public string username;

		public Email(string _server, bool _auth, string _username, string _password)
		{
			this.server = _server;
			this.auth = _auth;
			this.username = _username;
			this.password = _password;
		}
	}
}
