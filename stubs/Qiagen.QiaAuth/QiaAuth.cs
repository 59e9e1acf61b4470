// Stand-in for the sign-in library's contracts: checking a user's password, unlocking a service
// user's session, and the result of either.
namespace Qiagen.QiaAuth.Model
{
    public enum AuthenticationStatus
    {
        Ok,
        InvalidPassword,
        ChangeExpiredPassword,
        AccountLockedOut,
        AccountDeactivated
    }

    public class AuthenticationResult
    {
        public AuthenticationResult(AuthenticationStatus status)
        {
            Status = status;
        }

        public AuthenticationStatus Status { get; }
    }
}

namespace Qiagen.QiaAuth.Services
{
    using Qiagen.QiaAuth.Model;

    public interface IAuthenticationService
    {
        AuthenticationResult CheckCredentials(string password, string userName);
    }

    public interface IServiceUserAuthenticationService
    {
        /// <summary>Checks the password of the service user whose session holds the given PIN.</summary>
        AuthenticationResult UnlockServiceUserSession(string password, string pin);
    }
}
