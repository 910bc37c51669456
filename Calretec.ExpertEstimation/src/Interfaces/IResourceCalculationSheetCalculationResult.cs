namespace Calretec.ExpertEstimation.Interfaces
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Resource calculation sheet calculation result interface.
    /// </summary>
    public interface IResourceCalculationSheetCalculationResult : ICalculationResult<IResourceCalculationTemplate>, IGetPersisted
    {
        /// <summary>
        /// Gets or sets sum of all the lines.
        /// </summary>
        decimal Total { get; set; }

        /// <summary>
        /// Gets the collection of <see cref="IResourceCalculationSheetLineCalculationResult"/>.
        /// </summary>
        List<IResourceCalculationSheetLineCalculationResult> LineResults { get; }

        /// <summary>
        /// Gets or sets the template Id associated to the calculation result.
        /// </summary>
        Guid TemplateId { get; set; }
    }
}
