/*
 * Adds a Project Notes report entry beneath ViewReportsParentAction in the notes view's Report
 * group, limited to the Elite edition and the report privilege. It holds a lock scope that is set
 * from outside through SetLockScope. While that scope's notes are being edited, it blocks itself
 * by adding a failure reason to those of ReportViewRequestActionBase.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.ProjectNotes;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.ProjectDetails;
using System;
using System.Collections.Generic;
namespace Calretec.ExpertEstimation.Client.ViewModels.Note.Actions;

[RibbonItemParent(typeof(ViewReportsParentAction))]
[ForReportViewModel(typeof(ProjectNotesReportViewModel))]
[RibbonKeyTip("PPN")]
[RibbonToolTip("Prints the Project Notes that have been added to the project.")]
[RibbonOwnerViewId("4EB026F7-54C3-48F2-B961-3354F4C123A9")]
[MinimumProductEdition(FeatureToggling.Editions.Elite)]
[Privilege(typeof(ViewProjectNotesReportPrivilege))]
[RibbonGlyph("Report")]
[RibbonCaption("Project Notes")]
[RibbonGroup(RibbonGroup.Report, 2)]
public class ViewProjectNotesReportAction : ReportViewRequestActionBase<ProjectNotesReportViewModel>, IHaveLockScope
{
    /// <summary>
    /// Stays Guid.Empty until SetLockScope is called.
    /// </summary>
    private Guid _lockScope;

    public ViewProjectNotesReportAction(IClientEventBroker eventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) 
        : base(eventBroker, securityProvider, productEditionProvider)
    {
    }

    public Guid LockScope => _lockScope;

    /// <summary>
    /// As an iterator, this recomputes the reasons each time the sequence is enumerated, so the
    /// editing check reflects the state at that moment. The base reasons come first, and the
    /// editing reason, if any, is appended last.
    /// </summary>
    public override IEnumerable<string> CanExecuteFailedReasons
    {
        get
        {
            foreach (var reason in base.CanExecuteFailedReasons)
            {
                yield return reason;
            }
            if (RibbonActionStateContext.MyScopeIsBeingEdited)
            {
                yield return "Cannot view the report while the Project Notes are being edited.";
            }
        }
    }

    public void SetLockScope(Guid lockScope)
    {
        _lockScope = lockScope;
    }
}
