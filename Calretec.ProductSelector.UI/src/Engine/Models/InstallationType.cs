namespace Calretec.ProductSelector.UI.Engine.Models
{
    /// <summary>
    /// The types of installation supported. Note: None is 0 and will take this value if one isn't provided.
    /// </summary>
    public enum InstallationType
    {
        /// <summary>
        /// The default value, so a field that was never set means "None", and no locator exists for
        /// it.
        /// </summary>
        None,

        Online,

        Offline
    }
}
