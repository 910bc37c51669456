/*
 * Exposes the view-question-defines command in the SupportItemManageQuestionDefines ribbon group
 * of the schedule item view. Its behaviour lives in ViewScheduleQuestionDefinesActionBase.
 */
using Calretec.ExpertEstimation.Security;
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct
{
    using ClientInfrastructure.EventsBroker;
    using ClientInfrastructure.Providers;
    using ClientInfrastructure.Ribbon.Attributes;
    using ClientInfrastructure.Ribbon.Enum;
    using Security;

    /// <summary>
    ///   This action provides logic for viewing the selected ImportScheduleQuestion's MapDefines.
    /// </summary>
    [RibbonOwnerViewId("ACFE8600-C15A-4A43-B477-0DEB08A9DB52")]
    [RibbonGroup(RibbonGroup.SupportItemManageQuestionDefines, 7)]
    public class ViewQuestionDefinesAction : ViewScheduleQuestionDefinesActionBase
    {
        /// <summary>
        /// Forwards the event broker, security, current project information and product edition
        /// providers to the base in that order. This is the only one of these actions whose
        /// constructor takes a current project information provider.
        /// </summary>
        public ViewQuestionDefinesAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            ICurrentProjectInformationProvider currentProjectInformationProvider,
            IProductEditionProvider productEditionProvider
        )
            : base(
                  clientEventBroker,
                  securityProvider,
                  currentProjectInformationProvider,
                  productEditionProvider
            )
        { }
    }
}
