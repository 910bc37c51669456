/*
 * Converts a cost estimate to and from its export model. Three injected services handle the lines,
 * the question defines and the managed defines, while Mode and EstimateRepresents are copied
 * directly. Export builds a new model from the estimate's current state. Import does the reverse
 * and returns an updatable estimate. The import context supplies the define cache and the resource
 * id remapping that the line service needs, so it must be fully prepared before Import is called.
 */
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    public class CostEstimateImportExportDomainService : DomainService, ICostEstimateImportExportDomainService
    {
        private readonly ICostEstimateLineImportExportDomainService _lineImportExport;
        private readonly IQuestionDefineImportExportDomainService _questionDefineImportExportDomainService;
        private readonly IManagedDefinesImportExportDomainService _managedDefinesImportExportDomainService;

        public CostEstimateImportExportDomainService(
            ICostEstimateLineImportExportDomainService lineImportExport,
            IQuestionDefineImportExportDomainService questionDefineImportExportDomainService,
            IManagedDefinesImportExportDomainService managedDefinesImportExportDomainService)
        {
            _lineImportExport = lineImportExport;
            _questionDefineImportExportDomainService = questionDefineImportExportDomainService;
            _managedDefinesImportExportDomainService = managedDefinesImportExportDomainService;
        }

        /// <summary>
        /// The withSpreadsheetLinks flag only affects the managed defines export; lines and
        /// question defines are exported the same way whatever its value.
        /// </summary>
        public CostEstimateExportModel Export(ICostEstimate costEstimate, bool withSpreadsheetLinks)
        {
            return new CostEstimateExportModel
            {
                Lines = _lineImportExport.Export(costEstimate.Lines),
                Mode = costEstimate.Mode,
                EstimateRepresents = costEstimate.EstimateRepresents,
                QuestionDefines = _questionDefineImportExportDomainService.Export(
                    costEstimate.QuestionDefines
                ),
                ManagedDefines = _managedDefinesImportExportDomainService.Export(
                    costEstimate.ManagedDefines,
                    withSpreadsheetLinks
                )
            };
        }

        /// <summary>
        /// A null model does not fail; it yields a new empty estimate in Quantity mode representing
        /// Total. Otherwise, context.DefinedVariables is the define cache the line import reads and
        /// extends. Only the lines are taken from the line import result; its NewDefines set is not
        /// used here.
        /// </summary>
        public IUpdatableCostEstimate Import(CostEstimateExportModel exportModel, IProjectImportContext context)
        {
            if (exportModel == null)
            {
                return new CostEstimate(CostEstimateCalculationMode.Quantity,EstimateRepresents.Total);
            }
            return new CostEstimate(
                _lineImportExport.Import(exportModel.Lines, context.DefinedVariables, context).CostEstimateLines,
                exportModel.Mode,
                _questionDefineImportExportDomainService.Import(exportModel.QuestionDefines),
                _managedDefinesImportExportDomainService.Import(exportModel.ManagedDefines),
                exportModel.EstimateRepresents
            );
        }
    }
}
