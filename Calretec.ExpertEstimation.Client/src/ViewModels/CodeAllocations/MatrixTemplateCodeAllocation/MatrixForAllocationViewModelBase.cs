using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.MatrixTemplateCodeAllocation
{
    /// <summary>
    /// Base of the rows of the matrix template code allocation screen (matrices and their cost
    /// estimate templates), copied to the clipboard together.
    /// </summary>
    public abstract class MatrixForAllocationViewModelBase : PropertyChangedBaseEx, IIdentifiable
    {
        public abstract Guid Id { get; }

        public abstract string Name { get; }

        /// <summary>The grid's matrix column: the grid reads its rows' fields on this type.</summary>
        public abstract string MatrixName { get; }
    }
}
