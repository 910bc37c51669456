/*
 * Maps the project-level settings of an imported VO project onto result.Project: name, client,
 * tender number, notes, tax, resource-type margins, global defines, spread options, margins,
 * currencies and the to-do list. Handle first validates the project and rejects it if any schedule
 * item has an unsupported estimation mode. It then normalises the margin styles and fills the text
 * fields with trimmed fallbacks. Each remaining section is handed to an injected mapper or a
 * private helper. The array-parser factory is used twice: once to detect library projects and once
 * to read the tender number from the authority data.
 */
using System;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Import.Mappers;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.Import.Properties;
using Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion85;
using Calretec.ExpertEstimation.ImportExport.Model;
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Models;

namespace Calretec.ExpertEstimation.Import.Handlers
{
    public class BasesHandler : IHandler
    {
        private readonly IResourceTypeMarginMapper _resourceTypeMarginMapper;
        private readonly IPostmarginAdjustmentMapper _postmarginAdjustmentMapper;
        private readonly IGlobalDefinesMapper _globalDefinesMapper;
        private readonly ISpreadOptionsMapper _spreadOptionsMapper;
        private readonly IProjectRisksMapper _projectRisksMapper;
        private readonly IProjectPreadjustmentsMapper _projectPreadjustmentsMapper;
        private readonly IProjectCurrencyMapper _projectCurrencyMapper;
        private readonly IToDoMapper _todoMapper;
        /// <summary>
        /// Factory that returns a parser for one encoded array string; it is called once per string
        /// to be parsed.
        /// </summary>
        private readonly Func<string, IArrayParser> _arrayParser;

        public int Order => HandlerOrder.Bases;

        public BasesHandler(IResourceTypeMarginMapper resourceTypeMarginMapper,
            IPostmarginAdjustmentMapper postmarginAdjustmentMapper,
            IGlobalDefinesMapper globalDefinesMapper,
            ISpreadOptionsMapper spreadOptionsMapper,
            IProjectRisksMapper projectRisksMapper,
            IProjectPreadjustmentsMapper projectPreadjustmentsMapper,
            IProjectCurrencyMapper projectCurrencyMapper,
            IToDoMapper todoMapper,
            Func<string, IArrayParser> arrayParser)
        {
            _resourceTypeMarginMapper = resourceTypeMarginMapper;
            _postmarginAdjustmentMapper = postmarginAdjustmentMapper;
            _globalDefinesMapper = globalDefinesMapper;
            _spreadOptionsMapper = spreadOptionsMapper;
            _projectRisksMapper = projectRisksMapper;
            _projectPreadjustmentsMapper = projectPreadjustmentsMapper;
            _projectCurrencyMapper = projectCurrencyMapper;
            _todoMapper = todoMapper;
            _arrayParser = arrayParser;
        }

        /// <summary>
        /// Modes 0 to 4 are accepted, and mode 5 is accepted only when the item's quantity is zero.
        /// For example, mode 5 with Qty 0 passes, mode 5 with Qty 2 fails, and mode 6 always fails.
        /// The zero-quantity check also covers mode 3, which the final line accepts anyway.
        /// </summary>
        private bool IsValidEstimationMode(VOScheduleItem item)
        {
           if(item.DjcMode==3 || item.DjcMode==5)
           {
               if(item.Qty == decimal.Zero)
               {
                   return true;
               }
           }
           return item.DjcMode == 0 || item.DjcMode == 1 || item.DjcMode == 2 || item.DjcMode == 3 || item.DjcMode == 4;
        }

        public void Handle(IVOProject voproject, ImportResult result)
        {
            // Called first, before any field of the project is read or result.Project is written.
            voproject.Validate();

            // A single item with an unsupported mode aborts the whole import with
            // ExpertEstimationException; All is true for an empty schedule, so a project with no
            // items passes.
            if (!voproject.ScheduleItems.All(IsValidEstimationMode))
            {
                throw new ExpertEstimationException(Resources.InvalidEstimateModeMessage);
            }

            // Without escalation, a margin style of 2 is reset to 0 for both the overall and
            // corporate styles; these styles are later cast straight to MarginCalculationType in
            // CreateMargin.
            if (!voproject.EscalationEnabled)
            {
                if (voproject.ProjectSummary.MuStyle == 2)
                {
                    voproject.ProjectSummary.MuStyle = 0;
                }
                if (voproject.ProjectSummary.CorpStyle == 2)
                {
                    voproject.ProjectSummary.CorpStyle = 0;
                }
            }
            // A blank title falls back to the original file name; a blank client, opening note or
            // terms becomes an empty string, so the Trim calls below never run on null for those
            // three.
            var projectName = voproject.TenderInfo.TenTitle;
            if (string.IsNullOrWhiteSpace(projectName))
            {
                projectName = voproject.OriginalFileName;
            }
            var clientName = voproject.TenderInfo.TenClient;
            if (string.IsNullOrWhiteSpace(clientName))
            {
                clientName = string.Empty;
            }
            var openingNote = voproject.OpeningNote.OpenMsg;
            if (string.IsNullOrWhiteSpace(openingNote))
            {
                openingNote = string.Empty;
            }
            // The flag is taken from the plain text, before ToRichTextFormatString rewrites the
            // note.
            var hasOpeningNote = openingNote.IsNotNullOrWhiteSpace();
            openingNote = openingNote.ToRichTextFormatString();
            var termsAndConditions = voproject.TermsAndConditions.Terms;
            if (string.IsNullOrWhiteSpace(termsAndConditions))
            {
                termsAndConditions = string.Empty;
            }
            // Any entry parsed from DefTender only adds a warning, and the import carries on.
            if (_arrayParser(voproject.TenderInfo.DefTender).Parse().Length > 0)
            {
                result.Warnings.Add("Imported project had library projects.");
            }
            IProjectSummary projectSummaryBase = voproject.ProjectSummary;
            result.Project.IsProjectLocked = voproject.Locked;
            result.Project.Client = clientName.Trim();
            result.Project.Name = projectName.Trim();
            result.Project.TenderNumber = GetTenderNumber(voproject.Authority);
            result.Project.OpeningNote = openingNote.Trim();
            result.Project.HasOpeningNote = hasOpeningNote;
            result.Project.TermsAndConditions = termsAndConditions.Trim();
            // Percentages become fractions, e.g. a Gst of 15 gives a rate of 0.15.
            result.Project.SalesTaxRate = projectSummaryBase.Gst / 100.0m;
            result.Project.ProvisionalSumValuesAreInclusiveOfTax = projectSummaryBase.GstInSell;
            result.Project.AllowReadOnlyAccess = voproject.AllowReadOnlyAccess;

            result.Project.ResourceSchedule.ResourceTypes.AddRange(_resourceTypeMarginMapper.Map(projectSummaryBase));
            result.Project.GlobalDefines = _globalDefinesMapper.Map(voproject.GlobalDefines);
            // A null from the spread-options mapper is replaced by a default model, so
            // SpreadOptions is never null.
            result.Project.SpreadOptions = _spreadOptionsMapper.Map(projectSummaryBase) ?? new SpreadOptionsExportModel();
            result.Project.MarginSettings = GetMarginSettings(voproject);
            result.Project.Margin = GetMargins(projectSummaryBase, voproject.Risks, voproject.PremarginAdjustments);
            result.Project.ProjectCurrencySettings = GetProjectCurrencySettings(voproject.ProjectCurrency, voproject.CurrencyConversions);
            result.Project.TodoList = _todoMapper.Map(voproject.ToDos);
        }

        private string GetTenderNumber(IAuthority authority)
        {

            // In VO 5.17, the firstly created tab in Escalation window does not have an Authority object. This cause this FirstOrDefault to return null (as it is looking in an empty array). Fix is to check if authority is empty first.

            if (authority.Authority.IsNullOrWhiteSpace())
            {
                return string.Empty;
            }

            // Each parsed row is treated as a name/value pair held in its first two cells. The
            // first row named "ID" supplies the tender number, and if there is no such row the
            // result is an empty string.
            var authorityData = _arrayParser(authority.Authority).Parse()
                .Cast<object[]>()
                .Select(row => new { FieldName = row[0], FieldValue = row[1] })
                .FirstOrDefault(i => i.FieldName.Equals("ID"));

            if (authorityData == null)
            {
                return string.Empty;
            }

            return (authorityData.FieldValue as string).SafeTrim();
        }

        private MarginSettingsExportModel GetMarginSettings(IVOProject voproject)
        {
            return new MarginSettingsExportModel{ IncludeProvisionalSumsInContractValueMargin = voproject.MarginSettings.IncProv };
        }
        private ProjectCurrencySettingsExportModel GetProjectCurrencySettings(IProjectCurrency projectCurrency, IProjectCurrencyConversions currencyConversions)
        {
            // The base currency is added with rates of 1 in both directions only when no mapped
            // conversion already uses its trimmed code. The match is an exact, case-sensitive
            // comparison. For example, base "AUD " with only a USD conversion yields USD plus AUD
            // at 1:1.
            var allCurrencies = _projectCurrencyMapper.Map(currencyConversions).ToList();
            var defaultCurrency = new ProjectCurrencyExportModel { CurrencyCode = projectCurrency.Currency.Trim(), BaseCurrencyToCurrency = decimal.One, CurrencyToBaseCurrency = decimal.One };
            if (allCurrencies.None(pc => pc.CurrencyCode == defaultCurrency.CurrencyCode))
            {
                allCurrencies.Add(defaultCurrency);
            }

            return new ProjectCurrencySettingsExportModel
            {
                ProjectBaseCurrency = projectCurrency.Currency.Trim(),
                ProjectCurrencies = allCurrencies,
            };
        }

        private MarginExportModel GetMargins(IProjectSummary projectSummaryBase, IProjectRisks projectRisks, IProjectPremarginAdjustments projectPremarginAdjustments)
        {
            // The overall and corporate margins are built separately and then converted into the
            // collection form by the migration helper.
            ProjectMarginExportModel overallMargin = CreateMargin(MarginConstants.Overall, projectSummaryBase.OallMar, projectSummaryBase.MuStyle);
            ProjectMarginExportModel corporateMargin = CreateMargin(MarginConstants.Corporate, projectSummaryBase.CorpMar, projectSummaryBase.CorpStyle);
            var margins = MigrateProjectMarginFromOverallAndCorporateToCollection.CreateMargins(new[] { overallMargin, corporateMargin });

            // ProvMarg is divided by 100 like the other percentages, while the fixed Margin is
            // passed through unscaled.
            return new MarginExportModel
            {
                ProjectMargins = margins,
                ProvisionalSumsMarginPercentage = projectSummaryBase.ProvMarg / 100.0m,
                FixedMargin = projectSummaryBase.Margin,
                PostmarginAdjustments = _postmarginAdjustmentMapper.Map(projectSummaryBase),
                RiskAndOpportunities = _projectRisksMapper.Map(projectRisks),
                PremarginAdjustments = _projectPreadjustmentsMapper.Map(projectPremarginAdjustments),
            };
        }

        /// <summary>
        /// The integer style is cast directly to MarginCalculationType without a range check, and
        /// the percentage is scaled to a fraction, e.g. 12.5 becomes 0.125.
        /// </summary>
        private static ProjectMarginExportModel CreateMargin(MarginConstant margin, decimal percentage, int type)
        {
            var calculationType = ((Enums.MarginCalculationType)type);
            var percent = percentage / 100.0m;
            return ProjectMarginExportModel.Create(margin, percent, calculationType, true);
        }
    }
}
