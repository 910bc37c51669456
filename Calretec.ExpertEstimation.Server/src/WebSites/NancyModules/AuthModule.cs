using System;
using Nancy;
using Nancy.ModelBinding;
using DirectoryServices = System.DirectoryServices;
using Principal = System.Security.Principal;
using Serilog;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.SecurityConfiguration.Query;
using Calretec.ExpertEstimation.Server.Authentication;
using Calretec.ExpertEstimation.Extensions;
using Newtonsoft.Json;
using JwtHelper = Calretec.ExpertEstimation.Server.Authentication.JwtHelper;
using Calretec.ExpertEstimation.Enums;
using System.Linq;
using Calretec.ExpertEstimation.Server.WebSites.Services;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    /// <summary>
    /// Seperate module to deal with all Authentication logic as the main AdminModule hangs a lot checking AD
    /// AD Checks for authorisation to server security area only done when accessing server functionality
    /// </summary>
    public class AuthModule : NancyModule
    {
        private readonly ISecurityService _securityService;
        private readonly IAdService _adService;
        private readonly KeyLoader _keyLoader;

        /// <summary>
        /// Keys are loaded once per module instance from AuthConfig; a failure to load them
        /// surfaces when the module is constructed.
        /// </summary>
        public AuthModule(ISecurityService securityService, IAdService adService)
        {
            _securityService = securityService;
            _adService = adService;

            // **Load keys from the AuthConfig class**
            _keyLoader = new KeyLoader(AuthConfig.PublicKey, AuthConfig.PrivateKey);

            // ✅ **Windows Authentication API (Auto-Login Current Windows User)**
            Post["/api/auth/windows-login"] = _ => CurrentWindowsLogin();
            // ✅ **Manual Login Endpoint (Requires Username & Password)**
            Post["/api/auth/manual-login"] = _ => ManualLogin();

            // ✅ **Logout Endpoint (Clears JWT Cookie)**
            Get["/api/auth/logout"] = _ => Logout();

            Get["/api/auth/get-public-key"] = _ => GetPublicKey();
        }

        /// <summary>
        /// Sends JWT Token to the Client logged in (Sent via a header)
        /// </summary>
        /// <param name="response"></param>
        /// <param name="token"></param>
        private void SetAuthTokenHeader(Response response, string token)
        {
            // HttpOnly keeps the token out of reach of page scripts, and SameSite=Strict stops it
            // being sent on cross-site requests. Path=/ must match the logout cookie or the
            // browser will not overwrite it.
            response.WithHeader("Set-Cookie",
                              "AuthToken=" + token + "; Path=/; HttpOnly; SameSite=Strict");
        }

        /// <summary>
        /// Grants access only when the lookup returns a user, reports no errors, and that user is
        /// an administrator; any other outcome is a refusal.
        /// </summary>
        private bool AttemptServerLogin(string authId, AuthenticationType authType)
        {
            Log.Debug($"Checking server access for {authId} with authType: {authType}");

            var result = _securityService.GetUserByLogin(new GetUserByLoginRequest { AuthenticationId = authId, AuthenticationType = authType });

            if (result == null)
            {
                Log.Warning(" Server returned NULL response for " + authId);
                return false;
            }

            // Error messages alone are enough to deny access, even when a user object is also
            // returned.
            if (result.ErrorMessages.Any() || result.User == null)
            {
                Log.Warning(" Access denied for " + authId + ": " + string.Join(", ", result.ErrorMessages));
                return false;
            }

            if (!result.User.IsAdministrator)
            {
                Log.Warning(" User " + authId + " does NOT have server config portal privileges.");
                return false;
            }

            Log.Debug($" {authId} has been granted server access.");
            return true; // ** User is authorized**
        }

        /// <summary>
        /// Every failure returns the same generic ServerError text so clients cannot tell the
        /// causes apart; the detail goes only to the log. A null loggingError skips logging.
        /// </summary>
        private Response UnauthorisedError(string loggingError, Serilog.Events.LogEventLevel logLevel = Serilog.Events.LogEventLevel.Warning)
        {
            if (loggingError != null)
                Log.Write(logLevel, loggingError);

            return Response
                .AsJson(new
                {
                    Success = false,
                    Message = AuthErrorCode.ServerError.ToDescription()
                }, HttpStatusCode.Unauthorized);
        }

        private Response GetPublicKey()
        {
            try
            {
                var publicKey = _keyLoader.GetPublicKey();
                return Response.AsText(publicKey, "text/plain");
            }
            catch (Exception ex)
            {
                // The exception is written to the log but never to the response.
                return UnauthorisedError($"Failed to retrieve public key: {ex}", Serilog.Events.LogEventLevel.Error);
            }
        }

        private Response ManualLogin()
        {
            var loginRequest = this.Bind<LoginRequest>();

            // All three fields are required; a missing one is refused without logging, so no
            // credential data reaches the log.
            if (string.IsNullOrWhiteSpace(loginRequest.Username) ||
                string.IsNullOrWhiteSpace(loginRequest.Password) ||
                string.IsNullOrWhiteSpace(loginRequest.Domain))
            {
                return UnauthorisedError(null);
            }

            try
            {
                // ** Decrypt the password**
                loginRequest.Password = _keyLoader.DecryptPassword(loginRequest.Password);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, so the encrypted input is kept out of the
                // log.
                return UnauthorisedError($"Password decryption failed: {ex.Message}", Serilog.Events.LogEventLevel.Error);
            }

            // ** Validate credentials using Windows Security API**
            var user = UserValidator.ValidateUser(loginRequest.Username, loginRequest.Password, loginRequest.Domain);

            if (user == null)
            {
                return UnauthorisedError($"Authentication failed for {loginRequest.Domain}\\{loginRequest.Username}");
            }

            Log.Debug($" Authentication successful! Logged in as: {user.Name}");
            var principal = new Principal.WindowsPrincipal(user);

            // The SID may be null; it is used only when the user is not a local administrator and
            // the server-security lookup runs.
            return ProcessAuthenticatedUser(principal, user.User?.Value);
        }

        /// <summary>
        /// Windows User for automatic login
        /// If Passes logic then user is valid and must have server config privileges to continue
        /// </summary>
        /// <returns></returns>
        private Response CurrentWindowsLogin()
        {
            // Requires the host to have put a NancyUser carrying a Windows identity on the
            // context; any other user type is refused.
            if (!(Context.CurrentUser is NancyUser nancyUser) || nancyUser.Identity == null)
            {
                return UnauthorisedError("Windows authentication failed: No identity found.", Serilog.Events.LogEventLevel.Error);
            }

            Log.Information("Authenticated Windows user: " + nancyUser.Identity.Name);
            return ProcessAuthenticatedUser(nancyUser.Principal, nancyUser.Identity.User?.Value);
        }

        /// <summary>
        /// Central function to check user/admin status, generate token, and return response
        /// </summary>
        private Response ProcessAuthenticatedUser(Principal.WindowsPrincipal principal, string userSid)
        {
            string userPrincipalName = principal.Identity.Name;

            // ** Check if user is an Administrator via AD**
            var isAdminCheck = _adService.IsUserInRole(principal, Principal.WindowsBuiltInRole.Administrator);

            // Local administrators skip the server-security lookup; everyone else must be a
            // server-security administrator found by SID.
            if (!isAdminCheck.Success)
            {
                Log.Debug($" User {userPrincipalName} is NOT an Administrator. Checking internal server access...");

                // Check if they have server portal privileges via Project Lock Logic
                if (!AttemptServerLogin(userSid, AuthenticationType.ActiveDirectory))
                {
                    return UnauthorisedError($"Access Denied: User {userPrincipalName} does not have security access.");
                }

            }

            // ** Generate JWT token (User is Admin OR authorized via Server Security Admin)**
            var token = JwtHelper.GenerateJwtToken(userPrincipalName);
            // The token travels only in the cookie, not in the JSON body.
            var response = Response.AsJson(new { Success = true }, HttpStatusCode.OK);
            SetAuthTokenHeader(response, token);

            Log.Information("User: " + userPrincipalName + " authenticated successfully.");
            return response;
        }

        /// <summary>
        /// Clears the JWT authentication cookie and forces logout
        /// </summary>
        private Response Logout()
        {
            Log.Debug("User logging out...");

            var response = Response.AsJson(new { Success = true, Message = "Logged out successfully" }, HttpStatusCode.OK);

            // Expire AuthToken cookie (server-side)
            response.WithHeader("Set-Cookie",
                "AuthToken=; Path=/; HttpOnly; SameSite=Strict; Expires=Thu, 01 Jan 1970 00:00:00 GMT;");

            // Prevent caching (Fixes desync issues)
            response.WithHeader("Cache-Control", "no-store, no-cache, must-revalidate, max-age=0");
            response.WithHeader("Pragma", "no-cache");
            response.WithHeader("Expires", "0");

            return response;
        }

    }
}
