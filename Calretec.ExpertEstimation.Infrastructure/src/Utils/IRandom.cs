namespace Calretec.ExpertEstimation.Infrastructure.Utils
{
    /// <summary>
    /// Contract for high-quality random value generation.
    /// </summary>
    public interface IRandom
    {
        /// <summary>
        /// Gets a string of random alphabetic characters comprising the specified length.
        /// </summary>
        /// <param name="length">The length of the string to return.</param>
        string GetString(int length);
    }
}
