using System.ComponentModel;

/// <summary>
/// This is too simple to be useful for the user but that's alright, more information could be a security issue.
/// If a logout is needed, just log the user out immediately and show this error message as well.
/// </summary>
namespace Calretec.ExpertEstimation.Server.Authentication;

/// <summary>
/// Every authentication failure maps to this single code; 0 is also the value of an unset field.
/// </summary>
public enum AuthErrorCode
{
    [Description("Unauthorised credentials. Please check your username and password.")]
    ServerError = 0
}
