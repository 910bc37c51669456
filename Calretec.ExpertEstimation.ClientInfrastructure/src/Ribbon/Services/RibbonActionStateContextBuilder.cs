/*
 * Builds a new ribbon action state context for a view model. It reads the current project, project
 * information and product edition providers at call time and passes the resulting flags into the
 * context's initial state. Nothing is cached, so each call reflects the values as they are then.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Context;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Services
{
    public class RibbonActionStateContextBuilder : IRibbonActionStateContextBuilder
    {
        private readonly ICurrentProject _currentProject;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        private readonly IProductEditionProvider _productEditionProvider;

        public RibbonActionStateContextBuilder(
            ICurrentProject currentProject,
            ICurrentProjectInformationProvider currentProjectInformationProvider,
            IProductEditionProvider productEditionProvider)
        {
            _currentProject = currentProject;
            _currentProjectInformationProvider = currentProjectInformationProvider;
            _productEditionProvider = productEditionProvider;
        }

        public IRibbonActionStateContext BuildContext(IAmAViewModel owner)
        {
            var context = new RibbonActionStateContext();
            // A project counts as opened only when the current project has an Id value.
            var isProjectOpened = _currentProject.Id.HasValue;
            // Copy-paste and pre-process mode are always reported as false by this builder.
            var isCopyPaste = false;
            var isProjectInPreProcessMode = false;
            var isProjectLocked = _currentProjectInformationProvider.IsProjectLocked;
            var isIsOpenedReadOnly = _currentProjectInformationProvider.IsOpenedReadOnly;
            var isReadOnlyEdition = _productEditionProvider.GetEdition().IsReadOnlyEdition();
            var isOwnerReadOnly = owner.IsReadOnly;

            // The five trailing arguments are likewise always false here; only the first seven
            // flags depend on the providers and the owner.
            context.SetInitialState(isProjectOpened, isCopyPaste, isProjectInPreProcessMode, isProjectLocked,
                isIsOpenedReadOnly, isReadOnlyEdition, isOwnerReadOnly, false, false, false, false, false);

            return context;
        }
    }
}
