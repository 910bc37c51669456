namespace Calretec.ExpertEstimation.Server.Authentication;

public static class AuthConfig
{
    private const string DefaultEntraClientId = "<entra-client-id>";
    public const string AuthToken = "AuthToken";

    public static readonly string PublicKey = "<rsa-public-key-base64>";
    
    public static readonly string PrivateKey = "<rsa-private-key-base64>";
    
    public static readonly string JwtSecret = "<jwt-secret-base64>";
    /// <summary>
    /// Looked up on every read rather than stored; the built-in client id is the fallback.
    /// </summary>
    public static string EntraClientId =>
        ApplicationConfigurationHelper.GetValueOrDefault("EntraClientId", DefaultEntraClientId);
}
