/*
 * Lists the authentication types: none, Active Directory or Entra ID.
 */
namespace Calretec.ExpertEstimation.Security
{
    public enum AuthenticationType
    {
        None,
        ActiveDirectory,
        EntraId
    }
}
