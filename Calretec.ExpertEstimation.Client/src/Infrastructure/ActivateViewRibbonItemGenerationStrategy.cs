using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.ClientInfrastructure.Commands;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.ComponentFactories;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    /// <summary>
    /// The ribbon buttons of the screens whose [RibbonActivateView] names a ribbon location (the
    /// Home tab's groups: the cost schedules, resources, coding, matrices, cash flow ...): each
    /// opens its screen as a tab through its ActivateViewCommand, enabled once a project is open
    /// when the screen requires one.
    /// </summary>
    public class ActivateViewRibbonItemGenerationStrategy : IRibbonItemGenerationStrategy
    {
        private readonly Meta<Lazy<ViewModel>, IViewModelMetadata>[] _viewModelMetadatas;
        private readonly ILifetimeScope _lifetimeScope;

        public ActivateViewRibbonItemGenerationStrategy(Meta<Lazy<ViewModel>, IViewModelMetadata>[] viewModelMetadatas,
            ILifetimeScope lifetimeScope)
        {
            _viewModelMetadatas = viewModelMetadatas;
            _lifetimeScope = lifetimeScope;
        }

        public IEnumerable<RibbonItemDefinition> GetRibbonItemDefinitions()
        {
            foreach (var viewModelType in _viewModelMetadatas.Select(m => m.Metadata.ViewModelType).Distinct())
            {
                var attribute = viewModelType.GetCustomAttribute<RibbonActivateViewAttribute>(false);
                if (attribute?.RibbonLocation == null)
                {
                    continue;
                }

                var command = (IActivateViewCommand)_lifetimeScope.Resolve(typeof(ActivateViewCommand<>).MakeGenericType(viewModelType));
                command.RequiresProject = attribute.RequiresProject;
                command.ToolTip = attribute.ToolTip;
                var item = BarButtonItemFactory.Create(command, command, attribute.Name, null, attribute.ToolTip, null, attribute.IconSize);
                item.KeyTip = attribute.KeyTip;
                yield return new RibbonItemDefinition(attribute.RibbonLocation, attribute.SortOrder, item, attribute.ToolTip)
                {
                    ShowInMenu = attribute.ShowInMenu
                };
            }
        }
    }
}
