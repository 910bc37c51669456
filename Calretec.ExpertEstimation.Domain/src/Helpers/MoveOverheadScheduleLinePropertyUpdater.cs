/*
 * Supplies the overhead cost calculation context to the generic schedule line property updater.
 * The block detector, effective-parent query service, formula transformer and formula factory pass
 * unchanged to the base constructor. All behaviour comes from that base class, and this type adds
 * no members of its own.
 */
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Domain.Helpers
{
    public class MoveOverheadScheduleLinePropertyUpdater : MoveScheduleLinePropertyUpdater<OverheadCostScheduleItemCalculationContext>
    {
        /// <summary>
        /// The transformer and factory must be built for OverheadCostScheduleItemCalculationContext
        /// so that they match the base class's type argument.
        /// </summary>
        public MoveOverheadScheduleLinePropertyUpdater(IBlockDetector<ICostScheduleItem> blockDetector, IEffectiveParentQueryDomainService effectiveParentQueryDomainService, IFormulaTransformer<OverheadCostScheduleItemCalculationContext> formulaTransformer, IFormulaFactory<OverheadCostScheduleItemCalculationContext> formulaFactory)
            : base(blockDetector, effectiveParentQueryDomainService, formulaTransformer, formulaFactory)
        {
        }
    }
}
