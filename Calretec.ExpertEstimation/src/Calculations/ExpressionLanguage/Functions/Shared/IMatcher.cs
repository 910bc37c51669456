namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared
{
    /// <summary>
    /// Name matcher that can combine calvetro and wildcard matches.
    /// </summary>
    public interface IMatcher
    {
        bool IsMatch(string candidate);
        bool HasCalvetroAndWildCardMatches { get; }

        string CalvetroMatch { get; }

        /// <summary>
        /// Matches and WildcardMatches count the two kinds separately.
        /// </summary>
        int Matches { get; }

        int WildcardMatches { get; }

        bool CaseSensitive { get; }
    }
}
