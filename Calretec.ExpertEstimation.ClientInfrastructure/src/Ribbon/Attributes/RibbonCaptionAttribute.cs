namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes
{
    using System;

    /// <summary>
    ///     Specifies the caption an action presents in the ribbon.
    /// </summary>
    public class RibbonCaptionAttribute : Attribute
    {
        /// <summary>
        /// Holds the caption text exactly as given.
        /// </summary>
        public RibbonCaptionAttribute(string caption)
        {
            Caption = caption;
        }

        public string Caption { get; set; }
    }
}
