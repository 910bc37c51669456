/*
 * Turns a LoginResult into a fixed, user-facing message suitable for display.
 */
namespace Calretec.ExpertEstimation.Enums
{
    public static class LoginResultExtensions
    {
        public static string GetMessage(
            this LoginResult result
        )
        {
            // Any value without its own case, including an integer cast to LoginResult, gets the
            // generic unknown-state message instead of throwing.
            switch ( result )
            {
                case LoginResult.Success:
                    return "Login successful.";

                case LoginResult.UserNotFound:
                    return "User not found.";

                case LoginResult.NoPrivileges:
                    return "User does not have privileges to access this server.";

                case LoginResult.Error:
                    return "An unexpected error occurred. Please try again later.";

                default:
                    return "Unknown login state.";
            }
        }
    }
}
