/*
 * Holds fixed English error messages as string constants, so code can share the same wording for
 * service, account, password, margin, position, timeout and rejection failures.
 */
namespace DradaRex.Net.Tcp
{
    /// <summary>
    /// Each member is a const, so its text is copied into any calling assembly at compile time, and
    /// changing a message needs those callers rebuilt to take effect.
    /// </summary>
    public class Strings
    {
        public const string ERR_ServiceUnreachable = "FX GO service is unreachable";
        public const string ERR_WrongPortNumber = "Wrong port number";
        public const string ERR_AccountAlreadyExists = "Account already exists";
        public const string ERR_InvalidLoginOrPassword = "Invalid login or password";
        public const string ERR_KeyNotFound = "Key not found";
        public const string ERR_Error = "Error";
        public const string ERR_Rejected = "Rejected";
        public const string ERR_Timeout = "Timeout";
        public const string ERR_Forbidden = "Forbidden";
        public const string ERR_MarginCall = "Margin call";
        public const string ERR_StopOut = "Stop out";
        public const string ERR_NotEnoughFreeMargin = "Not enough free margin";
        public const string ERR_PositionAlreadyExpired = "Position already expired";
        public const string ERR_CurrentPasswordIncorrect = "Current password incorrect";
        public const string ERR_NewPasswordInvalid = "New password invalid";
        public const string ERR_AccountNotFound = "Account not found";
        /// <summary>
        /// None of these messages contains format placeholders.
        /// </summary>
        public const string ERR_ChangePasswordDisabled = "Change password disabled";
    }
}
