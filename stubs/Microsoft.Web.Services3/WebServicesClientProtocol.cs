// Stand-in for Microsoft.Web.Services3 (WSE 3.0): the client proxy base, the username token and the
// policy that the code sets. It keeps the credential and the policy; the calls go out as plain
// SOAP 1.1 (SoapHttpClientProtocol), without a WS-Security header.
using System;
using System.Collections.Generic;
using Microsoft.Web.Services3.Design;

namespace Microsoft.Web.Services3
{
    public class WebServicesClientProtocol : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        private readonly Dictionary<Type, object> credentials = new Dictionary<Type, object>();

        public Policy Policy { get; private set; }

        public void SetClientCredential<TSecurityToken>(TSecurityToken token) where TSecurityToken : Microsoft.Web.Services3.Security.Tokens.SecurityToken
        {
            credentials[typeof(TSecurityToken)] = token;
        }

        public TSecurityToken GetClientCredential<TSecurityToken>() where TSecurityToken : Microsoft.Web.Services3.Security.Tokens.SecurityToken
        {
            object token;
            return credentials.TryGetValue(typeof(TSecurityToken), out token) ? (TSecurityToken)token : null;
        }

        public void SetPolicy(Policy policy)
        {
            Policy = policy;
        }
    }
}

namespace Microsoft.Web.Services3.Security.Tokens
{
    public abstract class SecurityToken
    {
    }

    public enum PasswordOption
    {
        SendNone,
        SendHashed,
        SendPlainText
    }

    public class UsernameToken : SecurityToken
    {
        public string Username { get; private set; }
        public string Password { get; private set; }
        public PasswordOption PasswordOption { get; private set; }

        public UsernameToken(string username, string password, PasswordOption passwordOption)
        {
            Username = username;
            Password = password;
            PasswordOption = passwordOption;
        }
    }
}

namespace Microsoft.Web.Services3.Design
{
    public abstract class PolicyAssertion
    {
    }

    /// <summary>Username token sent over a secure (https) transport.</summary>
    public class UsernameOverTransportAssertion : PolicyAssertion
    {
    }

    public class Policy
    {
        public List<PolicyAssertion> Assertions { get; private set; }

        public Policy(params PolicyAssertion[] assertions)
        {
            Assertions = new List<PolicyAssertion>(assertions ?? new PolicyAssertion[0]);
        }
    }
}
