/*
 * Decides whether resources dragged from a resource schedule may be dropped onto a quotation
 * comparison's resource list, and which operation label the drop shows. DoValidation reads the
 * clipboard model from the drag data and sets DropOperation from the drop position. It then writes
 * a summary to SourceData and runs its checks in a fixed order. The first failing check sets
 * FailReason and returns false. The checks compare the dragged ids with the local resources from
 * the injected provider and with the items in the target view's data context.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.DragAndDrop;
using Calretec.ExpertEstimation.Client.ViewModels.Quotation;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationResources.DropValidation;

/// <summary>
/// The attribute names ResourceScheduleClipboardModel, which is the only data type DoValidation
/// accepts.
/// </summary>
[DropValidation(typeof(ResourceScheduleClipboardModel))]
public class DropValidationForResourceScheduleToQuotationComparisonResources : DropValidationBase<QuotationResourceViewModel>
{
    /// <summary>
    /// These texts are written to the context as operation labels, source summaries (with {0} and
    /// {1} filled by FormatWith) and fail reasons.
    /// </summary>
    public const string InsertResource                                             = "Insert Resource";
    public const string AssignResource                                             = "Assign Resource";
    public const string MultipleResourcesSourceDataFormat                          = "{0} Resources from Project: {1}";
    public const string SingleResourceSourceDataFormat                             = "Resource: {0} from Project {1}";
    public const string NotFromCurrentProjectFailReason                            = "Can only include Resources from the current project";
    public const string NotJustBaseResourcesFailReason                             = "Cannot include Group Resources in Comparison";
    public const string NotQuotationComparisonResourcesViewFailReason              = "Invalid View (Quotation Comparison Resources)";
    public const string NotQuotationComparisonResourcesDataContextFailReason       = "Invalid Data Context (Quotation Comparison Resources)";
    public const string ViewIsReadOnlyFailReason                                   = "View is read-only";
    public const string AlreadyInThisComparisonFailReason                          = "Resources cannot be entered multiple times within a Quotation Comparison";
    public const string ResourcesWithCalculationTemplatesFailReason                = "Resources with Calculation Templates cannot be used within a quotation comparison";
    public const string ResourcesIncludedInOtherComparisonsFailReason              = "Resources cannot be used in multiple quotation comparisons";
    public const string OnlyAssignSingleResourceFailReason                         = "Can only assign a single Resource";
    public const string NoSourceDataFailReason                                     = "There are no Resources being dragged";

    /// <summary>
    /// Supplies the local resources that the dragged ids are matched against.
    /// </summary>
    private readonly IResourceProvider _resourceProvider;

    public DropValidationForResourceScheduleToQuotationComparisonResources(IResourceProvider resourceProvider)
    {
        _resourceProvider = resourceProvider;
    }

    public override bool DoValidation(IDragDropContextForModel<QuotationResourceViewModel> context)
    {
        if (context.Data.GetDataPresent(typeof(ResourceScheduleClipboardModel)))
        {
            var data = context.Data.GetData(typeof(ResourceScheduleClipboardModel)) as ResourceScheduleClipboardModel;

            // The operation label is set before any check, so it is present even when validation
            // later fails. Positions other than Top, Bottom and Centre get the not-possible label,
            // but the checks still run.
            switch (context.DropPosition)
            {
                case DropPosition.Top:
                case DropPosition.Bottom:
                    context.DropOperation = InsertResource;
                    break;

                case DropPosition.Centre:
                    context.DropOperation = AssignResource;
                    break;

                default:
                    context.DropOperation = DragDropCommonResources.DropNotPossibleDropOperation;
                    break;
            }

            // The as-cast yields null when the data is present but is not this model.
            if (data == null)
            {
                DragDropContextBase.SetNoDropDataFailure(context);
                return false;
            }

            if (data.FirstLevelResourceNamesById.Count == 0)
            {
                context.FailReason = NoSourceDataFailReason;
                context.SourceData = DragDropCommonResources.NoDropDataSourceData;
                return false;
            }

            // Zero was excluded above, so this branch means exactly one resource. For example, one
            // resource "Pump" from project "P1" gives "Resource: Pump from Project P1". Three
            // resources give "3 Resources from Project: P1".
            context.SourceData = data.FirstLevelResourceNamesById.Count <= 1 ? SingleResourceSourceDataFormat.FormatWith(data.FirstLevelResourceNamesById.First().Value, data.ProjectName) : MultipleResourcesSourceDataFormat.FormatWith(data.FirstLevelResourceNamesById.Count, data.ProjectName);

            if (data.ProjectId != context.CurrentProjectId)
            {
                context.FailReason = NotFromCurrentProjectFailReason;
                return false;
            }

            // Keeps only the local resources whose id was dragged, keyed by name. Two matches with
            // the same name make ToDictionary throw. Dragged ids with no local resource take no
            // part in the later checks.
            var resources = _resourceProvider.GetLocalResources()
                .Where(r => data.FirstLevelResourceNamesById.ContainsKey(r.Id))
                .ToDictionary(r => r.Name, r => r);

            if (resources.Values.Any(r => r.ResourceType == Enums.ResourceType.Group))
            {
                context.FailReason = NotJustBaseResourcesFailReason;
                return false;
            }

            // The view must expose a data context, and that data context must be a quotation
            // comparison resources view model.
            if (context.View is not IHaveADataContext view)
            {
                context.FailReason = NotQuotationComparisonResourcesViewFailReason;
                return false;
            }

            if (view.DataContext is not IAmAQuotationComparisonResourcesViewModel quotationComparisonResourcesViewModel)
            {
                context.FailReason = NotQuotationComparisonResourcesDataContextFailReason;
                return false;
            }

            // Either flag, locked or read-only, rejects the drop with the same reason.
            if (quotationComparisonResourcesViewModel.IsLocked || quotationComparisonResourcesViewModel.IsReadOnly)
            {
                context.FailReason = ViewIsReadOnlyFailReason;
                return false;
            }

            // A hash set of the resource ids already in this comparison, so each dragged resource
            // is looked up in constant time.
            var existingResourceIds = quotationComparisonResourcesViewModel.Items.Select(r => r.ResourceId).ToHashSet();
            if (resources.Values.Any(r => existingResourceIds.Contains(r.Id)))
            {
                context.FailReason = AlreadyInThisComparisonFailReason;
                return false;
            }

            if (resources.Values.Any(r => r.ResourceTemplateId.HasValue))
            {
                context.FailReason = ResourcesWithCalculationTemplatesFailReason;
                return false;
            }

            // Any resource carrying a QuoteComparisonId value is rejected.
            if (resources.Values.Any(r => r.QuoteComparisonId.HasValue))
            {
                context.FailReason = ResourcesIncludedInOtherComparisonsFailReason;
                return false;
            }

            // Assigning accepts only one resource, while inserting accepts many. This check comes
            // last, so earlier reasons take precedence. For example, two valid resources dropped
            // on Centre fail here, but the same two dropped on Top pass.
            if (context.DropPosition == DropPosition.Centre && data.FirstLevelResourceNamesById.Count > 1)
            {
                context.FailReason = OnlyAssignSingleResourceFailReason;
                return false;
            }

            return true;
        }

        // Reached when the drag carries no ResourceScheduleClipboardModel at all.
        DragDropContextBase.SetIncorrectDropData(context);
        return false;
    }
}
