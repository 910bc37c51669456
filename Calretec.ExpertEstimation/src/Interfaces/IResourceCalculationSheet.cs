namespace Calretec.ExpertEstimation.Interfaces
{
    using System.Collections.Generic;

    /// <summary>
    /// Resource calculation sheet interface.
    /// </summary>
    public interface IResourceCalculationSheet : IGetPersisted
    {
        /// <summary>
        /// Gets the collection of <see cref="IResourceCalculationSheetLine"/>.
        /// </summary>
        IEnumerable<IResourceCalculationSheetLine> Lines { get; }

        /// <summary>
        /// Gets the collection of <see cref="IManagedDefines"/>.
        /// </summary>
        IManagedDefines ManagedDefines { get; }
    }
}
