namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes
{
    using System;

    /// <summary>
    ///     Marks an action as having a designated view model whose <see cref="ICanExecuteSetter" /> will be used, as a last
    ///     resort, if all other avenues fail.
    /// </summary>
    public class RibbonOwnerViewIdAttribute : Attribute
    {
        /// <summary>
        /// The string must be a valid GUID; otherwise the Guid constructor throws when the
        /// attribute is read.
        /// </summary>
        public RibbonOwnerViewIdAttribute(string ownerViewId)
        {
            OwnerViewId = new Guid(ownerViewId);
        }

        public Guid OwnerViewId { get; set; }
    }
}
