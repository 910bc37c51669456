namespace Calretec.ExpertEstimation.Enums
{
    /// <summary>
    /// Whether a security certificate is off, allowed or required; Disabled is the zero default.
    /// </summary>
    public enum SecurityCertificateConfiguration
    {
        /// <summary>
        /// Disabled
        /// </summary>
        Disabled,

        /// <summary>
        /// Enabled
        /// </summary>
        Enabled,

        /// <summary>
        /// Required
        /// </summary>
        Required
    }
}
