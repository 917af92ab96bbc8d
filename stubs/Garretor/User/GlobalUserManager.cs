// Stand-in for the maker's framework (Garretor.User): a plain sign-in holder, not a sign-in
// service. The start signs in the user that App.config names.
using Garretor.User.Entities.User;
using System;

namespace Garretor.User
{
    public class GlobalUserManager
    {
        public static GlobalUserManager Instance { get; } = new GlobalUserManager();

        /// <summary>
        /// The signed-in user; null when nobody is signed in.
        /// </summary>
        public UserInfo CurrentUserInfo { get; private set; }

        public event EventHandler<UserInfo> OnUserLoginChanged;

        public event EventHandler<UserInfo> OnUserLogoutChanged;

        /// <summary>
        /// Signs the user in and raises OnUserLoginChanged on the calling thread.
        /// </summary>
        public void Login(UserInfo user)
        {
            CurrentUserInfo = user;
            OnUserLoginChanged?.Invoke(this, user);
        }

        /// <summary>
        /// Signs the current user out and raises OnUserLogoutChanged with that user, on the calling thread.
        /// </summary>
        public void Logout()
        {
            UserInfo user = CurrentUserInfo;
            CurrentUserInfo = null;
            OnUserLogoutChanged?.Invoke(this, user);
        }
    }
}

namespace Garretor.User.Entities.User
{
    public class UserInfo
    {
        public string Name { get; set; }

        public UserRole Role { get; set; }
    }

    /// <summary>
    /// A higher role is a larger value; Operator is the lowest.
    /// </summary>
    public enum UserRole
    {
        Operator = 0,
        Administrator = 1
    }
}
