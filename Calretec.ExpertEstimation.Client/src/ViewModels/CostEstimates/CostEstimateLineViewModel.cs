using System;
using System.Collections.Generic;
using System.Windows.Media;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates
{
    /// <summary>
    /// One line of a cost estimate grid. The values typed in come from the line's data model;
    /// ResourceQuantity, CompiledFormula, FormulaError and ReferencedDefines are filled by the
    /// client-side calculator.
    /// </summary>
    public class CostEstimateLineViewModel : ValidatedModelBase, IIdentifiable, IHaveAResourceId, IHaveALineNumber
    {
        public delegate CostEstimateLineViewModel Factory(Guid lockScope, CostEstimateLineDataModel model,
            CostEstimateCalculationMode addMode, bool isUiOperation, bool hasMatrixItem, decimal? scheduleItemDuration);

        public CostEstimateLineViewModel(Guid lockScope, CostEstimateLineDataModel model,
            CostEstimateCalculationMode addMode, bool isUiOperation, bool hasMatrixItem, decimal? scheduleItemDuration)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            LockScope = lockScope;
            AddMode = addMode;
            IsUiOperation = isUiOperation;
            HasMatrixItem = hasMatrixItem;
            ScheduleItemDuration = scheduleItemDuration;

            Id = model.Id;
            ResourceId = model.ResourceId;
            LineNumber = model.LineNumber;
            Description = model.Name;
            Formula = model.Formula;
            Tags = model.Tags;
            Quantity = model.Quantity;
            Production = model.Production;
            Number = model.Number;
            IsExcluded = model.IsExcluded;
            IsBold = model.IsBold;
            IsUnderlined = model.IsUnderlined;
            IsItalics = model.IsItalics;
            MatrixItemIdentifier = model.MatrixItemIdentifier;
            Highlight = model.Highlight;
            ResourceUnit = model.ResourceUnit;
        }

        public Guid LockScope { get; }

        /// <summary>
        /// The estimate mode (quantity or production) the line was added in.
        /// </summary>
        public CostEstimateCalculationMode AddMode { get; }

        /// <summary>
        /// True when the user added the line in the grid (rather than it being loaded).
        /// </summary>
        public bool IsUiOperation { get; }

        public bool HasMatrixItem { get; }

        public decimal? ScheduleItemDuration { get; }

        public Guid Id { get; set; }

        public int LineNumber { get; set; }

        public Guid? ResourceId { get; set; }

        public string ResourceName { get; set; }

        public string ResourceUnit { get; set; }

        public string Description { get; set; }

        public string Formula { get; set; }

        public string Tags { get; set; }

        public decimal? Quantity { get; set; }

        public decimal? Production { get; set; }

        public decimal? Number { get; set; }

        public bool IsExcluded { get; set; }

        public bool IsBold { get; set; }

        public bool IsItalics { get; set; }

        public bool IsUnderlined { get; set; }

        public Color? Highlight { get; set; }

        public MatrixItemIdentifier MatrixItemIdentifier { get; set; }

        /// <summary>
        /// True while the line is being edited in the grid and not yet saved.
        /// </summary>
        public bool IsEditing { get; set; }

        /// <summary>
        /// The resource quantity the calculator worked out for the line (the formula's result, or
        /// the typed quantity).
        /// </summary>
        public decimal? ResourceQuantity { get; set; }

        public IFormula<CostEstimateLineCalculationContext> CompiledFormula { get; set; }

        public string FormulaError { get; set; }

        public Dictionary<string, IReferenceDefine> ReferencedDefines { get; } = new Dictionary<string, IReferenceDefine>();

        /// <summary>
        /// Announces the (rewritten) formula text again, so the view and the next calculation take
        /// it up; the old compiled formula and its error no longer apply.
        /// </summary>
        public void AssignFormula()
        {
            CompiledFormula = null;
            FormulaError = null;
            NotifyOfPropertyChange(nameof(Formula));
        }

        public void ResetReferencedDefines()
        {
            ReferencedDefines.Clear();
        }

        /// <summary>
        /// Production and Number only apply in the production estimate mode; the calculated
        /// resource quantity is never typed.
        /// </summary>
        public bool IsFieldReadOnly(string fieldName)
        {
            switch (fieldName)
            {
                case nameof(ResourceQuantity):
                    return true;
                case nameof(Production):
                case nameof(Number):
                    return AddMode != CostEstimateCalculationMode.Production;
                case nameof(MatrixItemIdentifier):
                    return !HasMatrixItem;
                default:
                    return false;
            }
        }
    }
}
