// Stand-in for the host's user administration and sign-in: the users it knows, the current session,
// and the password checks of the sign-in library, made against those users.
using System.Collections.Generic;
using System.Linq;
using Qiagen.QiaAuth.Model;
using Qiagen.QiaAuth.Services;
using Ralsatra.ApplicationFramework.Foundation.Security;

namespace Ident.Host
{
    public class User : IUser
    {
        public string UserName { get; set; }

        public string Password { get; set; }

        public bool IsServiceUser { get; set; }

        public HashSet<string> Permissions { get; } = new HashSet<string>();
    }

    public class Session : ISession
    {
        public IUser CurrentUser { get; set; }

        public string ServiceUserPin { get; set; }

        public ApplicationMode Mode { get; set; }
    }

    public class SessionController : ISessionController
    {
        private readonly List<User> users = new List<User>();

        /// <summary>Null while nobody is signed in.</summary>
        public ISession CurrentSession { get; private set; }

        public void AddUser(User user)
        {
            users.Add(user);
        }

        public User FindUser(string userName)
        {
            return users.FirstOrDefault(user => user.UserName == userName);
        }

        /// <summary>Signs the known user in, in the given mode; a service user's session holds its PIN.</summary>
        public void StartSession(string userName, ApplicationMode mode, string serviceUserPin = null)
        {
            CurrentSession = new Session { CurrentUser = FindUser(userName), Mode = mode, ServiceUserPin = serviceUserPin };
        }

        public bool CurrentUserHasPermission(string permission)
        {
            return CurrentSession?.CurrentUser is User user && user.Permissions.Contains(permission);
        }

        public void EndSession()
        {
            CurrentSession = null;
        }
    }

    /// <summary>Checks passwords against the session controller's users; anything but a match is an invalid password.</summary>
    public class AuthenticationService : IAuthenticationService, IServiceUserAuthenticationService
    {
        private readonly SessionController sessionController;

        public AuthenticationService(SessionController sessionController)
        {
            this.sessionController = sessionController;
        }

        public AuthenticationResult CheckCredentials(string password, string userName)
        {
            var user = sessionController.FindUser(userName);
            return Result(user != null && user.Password == password);
        }

        public AuthenticationResult UnlockServiceUserSession(string password, string pin)
        {
            var session = sessionController.CurrentSession;
            var user = session?.CurrentUser as User;
            return Result(user != null && user.IsServiceUser && session.ServiceUserPin == pin && user.Password == password);
        }

        private static AuthenticationResult Result(bool valid)
        {
            return new AuthenticationResult(valid ? AuthenticationStatus.Ok : AuthenticationStatus.InvalidPassword);
        }
    }
}
