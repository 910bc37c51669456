/*
 * Collects string constants for header names plus a namespace value. Because they are const
 * fields, referencing assemblies keep the old values until they are rebuilt.
 */
namespace Calretec.ExpertEstimation.WebServices
{
    public static class Headers
    {
        public const string ClientId = "ClientId";
        public const string ClientToken = "ClientToken";
        public const string CurrentProject = "CurrentProject";
        public const string Username = "Username";

        public const string Namespace = "Calretec";

        public const string UserId = "UserId";
        public const string RequestCorrelationId = "RequestCorrelationId";
    }
}
