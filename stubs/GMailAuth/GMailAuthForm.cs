// Stand-in for the Google (Gmail) OAuth sign-in: a sign-in service is not rebuilt; the form signs no one in, so the settings it gives hold no token.
using System;

namespace normeto.opti.utilities
{
    public class GoogleSettings
    {
        public Email email;

        public class Email
        {
            public string address;
            public string access_token;
            public string refresh_token;
            public DateTime? expires;
        }
    }

    public class GMailAuthForm
    {
        public GoogleSettings Settings { get; private set; }

        public GMailAuthForm(string emailAddress)
        {
            Settings = new GoogleSettings { email = new GoogleSettings.Email { address = emailAddress } };
        }

        public static GoogleSettings.Email refreshTokens(string refresh_token)
        {
            return new GoogleSettings.Email { refresh_token = refresh_token };
        }
    }
}
