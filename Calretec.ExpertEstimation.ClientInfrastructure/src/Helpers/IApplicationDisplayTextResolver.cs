namespace Calretec.ExpertEstimation.ClientInfrastructure.Helpers
{
    /// <summary>
    /// Provides common logic for resolving values needed for project-specific text and customer branding for the <see cref="IApplicationDisplayVariablesProvider"/>.
    /// </summary>
    public interface IApplicationDisplayTextResolver
	{
        /// <summary>
        /// Returns the display text built from known application variables.
        /// </summary>
        string ResolveKnownApplicationDisplayText();
        /// <summary>
        /// Replaces variable placeholders in the given format text with their display values.
        /// </summary>
        string ResolveApplicationDisplayTextFromFormat(string formattedText);
    }
}
