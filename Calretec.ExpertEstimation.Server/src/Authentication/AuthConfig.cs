namespace Calretec.ExpertEstimation.Server.Authentication;

public static class AuthConfig
{
    private const string DefaultEntraClientId = "";
    public const string AuthToken = "AuthToken";

    /// <summary>
    /// The RSA key pair and the JWT secret are this machine's own: read from the server's settings
    /// (AuthPublicKey, AuthPrivateKey, JwtSecret), and generated and saved there on first start when
    /// absent. See AuthKeys.
    /// </summary>
    public static string PublicKey => AuthKeys.Current.PublicKey;
    
    public static string PrivateKey => AuthKeys.Current.PrivateKey;
    
    public static string JwtSecret => AuthKeys.Current.JwtSecret;
    /// <summary>
    /// Looked up on every read rather than stored; with no EntraClientId setting it is empty.
    /// </summary>
    public static string EntraClientId =>
        ApplicationConfigurationHelper.GetValueOrDefault("EntraClientId", DefaultEntraClientId);
}
