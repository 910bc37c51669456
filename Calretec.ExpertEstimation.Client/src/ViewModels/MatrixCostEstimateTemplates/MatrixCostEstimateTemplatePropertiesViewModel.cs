/*
 * Computes the figures the properties pane shows for the selected templates each time RefreshData
 * runs. Text and mode fields show a value only when every selected template agrees on it. Counts
 * and project totals are summed over the whole selection, with the usages coming from one matrix
 * provider call per template. All properties are set together and then announced with a single
 * Refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixCostEstimateTemplates
{
    /// <summary>
    /// The properties pane of a matrix's cost estimate templates: for the selected templates,
    /// their shared name, quantity and estimate mode (empty where they differ), their cost
    /// estimate line count, and how many matrix items use them and how much of them the project
    /// uses (asked of the matrix provider).
    /// </summary>
    public class MatrixCostEstimateTemplatePropertiesViewModel : PropertiesViewModelBase<CostEstimateTemplateViewModel>
    {
        /// <summary>
        /// Invoked with the lock scope of the screen that owns the pane;
        /// MatrixCostEstimateTemplatesViewModel calls it in its constructor.
        /// </summary>
        public delegate MatrixCostEstimateTemplatePropertiesViewModel Factory(Guid lockScope);

        private readonly IMatrixProvider _matrixProvider;

        public MatrixCostEstimateTemplatePropertiesViewModel(Guid lockScope, IClientEventBroker clientEventBroker, IMatrixProvider matrixProvider)
            : base(lockScope, clientEventBroker)
        {
            _matrixProvider = matrixProvider;
        }

        public override IList<Guid> Ids => Items.Select(i => i.Id).ToList();

        public string Name { get; private set; }

        public decimal? Quantity { get; private set; }

        public string CostEstimateMode { get; private set; }

        public int CostEstimateLineCount { get; private set; }

        public int MatrixItemUsageCount { get; private set; }

        public decimal UseInProject { get; private set; }

        public decimal ValueInProject { get; private set; }

        protected override void RefreshData()
        {
            var templates = Items.ToArray();
            // Example: names A and A give A, names A and B give null, and an empty selection gives
            // null.
            Name = templates.Length > 0 && templates.All(t => t.Name == templates[0].Name) ? templates[0].Name : null;
            Quantity = templates.Length > 0 && templates.All(t => t.Quantity == templates[0].Quantity) ? templates[0].Quantity : (decimal?)null;
            CostEstimateMode = templates.Length > 0 && templates.All(t => t.CostEstimateMode == templates[0].CostEstimateMode)
                ? templates[0].CostEstimateMode.ToString()
                : null;
            // A template whose line summaries are null counts as zero lines.
            CostEstimateLineCount = templates.Sum(t => t.Model.CostEstimateLineSummaryModels?.Count() ?? 0);

            // Null replies and replies without item usages are skipped. Each remaining item usage
            // counts once, and a null Usage adds nothing to the two sums.
            var usages = templates
                .Select(t => _matrixProvider.GetMatrixCostEstimateTemplateUsages(t.MatrixId, t.Id))
                .Where(u => u?.MatrixItemUsages != null)
                .SelectMany(u => u.MatrixItemUsages)
                .ToArray();
            MatrixItemUsageCount = usages.Length;
            UseInProject = usages.Sum(u => u.Usage?.UseInProject ?? 0m);
            ValueInProject = usages.Sum(u => u.Usage?.ValueInProject ?? 0m);
            // The private auto-property setters raise no change notice, so this one call announces
            // every value set above.
            Refresh();
        }
    }
}
