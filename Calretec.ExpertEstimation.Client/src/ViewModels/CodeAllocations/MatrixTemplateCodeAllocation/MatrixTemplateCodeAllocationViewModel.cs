/*
 * Flattens the matrices of the matrix provider into one grid row per cost estimate template, for
 * allocating templates to the codes of one code set. The base class takes the event broker,
 * security provider and code set id. GetItems supplies the rows, each typed as the shared row
 * base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.MatrixTemplateCodeAllocation
{
    /// <summary>
    /// The cost estimate templates of the project's matrices for allocation to the codes of a code
    /// set, from the matrix provider.
    /// </summary>
    [ViewId(ViewIdReference.MatrixTemplateCodeAllocationViewModelViewId)]
    public class MatrixTemplateCodeAllocationViewModel : CodeAllocationViewModelBase<MatrixForAllocationViewModelBase>
    {
        /// <summary>
        /// Read only by GetItems, anew on each enumeration.
        /// </summary>
        private readonly IMatrixProvider _matrixProvider;

        public MatrixTemplateCodeAllocationViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IMatrixProvider matrixProvider, Guid codeSetId)
            : base(clientEventBroker, securityProvider, codeSetId)
        {
            _matrixProvider = matrixProvider;
            DisplayName = "Matrix Template Code Allocation";
        }

        /// <summary>
        /// Rows are grouped by matrix: matrices are ordered by MatrixName and templates by Name
        /// within each matrix. For example, matrix B (templates y, x) and matrix A (template z)
        /// give A/z, B/x, B/y; a matrix without templates gives no row. The query is deferred, so
        /// each enumeration calls GetAllMatrices again and builds new rows.
        /// </summary>
        protected override IEnumerable<MatrixForAllocationViewModelBase> GetItems() =>
            _matrixProvider.GetAllMatrices().OrderBy(matrix => matrix.MatrixName)
                .SelectMany(matrix => matrix.MatrixCostEstimateTemplates.OrderBy(template => template.Name)
                    .Select(template => new MatrixTemplateForAllocationViewModel(matrix, template)));
    }
}
