namespace Calretec.ExpertEstimation.Constants
{
    public static class ApiConstants
    {
        /// <summary>
        /// HTTP header name carrying the API key.
        /// </summary>
        public const string XApiKey = "X-Api-Key";

        /// <summary>
        /// The set number of chars allowed to be persisted from a decimal data type
        /// </summary>
        public const int DecimalLengthLimit = 15;
    }
}
