/*
 * Autofac module that registers the reports assembly: its view models, the model factory and
 * export services under their interfaces, and the action classes as themselves. It also registers
 * each concrete ribbon action as IRibbonAction, tagged with metadata read from its attributes,
 * plus one shared ribbon item strategy. The assembly-scanned registrations are all per dependency,
 * so each resolve builds a new instance. GetMetaDataForRibbonAction turns a ribbon action type's
 * attributes into a fixed set of keys, with defaults where an attribute is absent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu;
using Calretec.ExpertEstimation.ClientInfrastructure.Modules;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;

namespace Calretec.ExpertEstimation.Modules.Reports
{
    public class ReportsModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterAllViewModels<ReportsModule>();

            // Namespace filtering also takes in types from child namespaces of the factories'
            // namespace.
            builder
                .RegisterAssemblyTypes(typeof(ReportsModule).Assembly).InNamespaceOf<ReportInformationModelFactory>().AsImplementedInterfaces()
                .InstancePerDependency();

            builder
                .RegisterAssemblyTypes(typeof(ReportsModule).Assembly).InNamespace("Calretec.ExpertEstimation.Modules.Reports.Services.Export").AsImplementedInterfaces()
                .InstancePerDependency();

            // The clock of the reports' information (print date), as the server registers it.
            builder.RegisterInstance<System.Func<System.DateTimeOffset>>(() => System.DateTimeOffset.Now);

            // Generic types are left out; the remaining types resolve by their own type, not by an
            // interface.
            builder
                .RegisterAssemblyTypes(typeof(ReportsModule).Assembly)
                .Where(t=>t.IsAssignableTo<ScopedActionBase>() && !t.IsGenericType).AsSelf()
                .InstancePerDependency();

            builder
                .RegisterAssemblyTypes(typeof(ReportsModule).Assembly)
                .Where(t => t.IsAssignableTo<ActionBase>() && !t.IsGenericType).AsSelf()
                .InstancePerDependency();

            // The metadata function runs once per type when the registrations are built, not on
            // each resolve.
            builder
                .RegisterAssemblyTypes(typeof(ReportsModule).Assembly)
                .Where(t => !t.IsAbstract && t.IsAssignableTo<IRibbonAction>() && !t.IsInterface)
                .WithMetadata(GetMetaDataForRibbonAction)
                .As<IRibbonAction>()
                .InstancePerDependency();

            // There is one instance for the container's life, so its view model array and scope
            // are captured once; a single instance receives the root lifetime scope.
            builder.RegisterType<ReportRibbonItemGenerationStrategy>()
                .AsImplementedInterfaces()
                .SingleInstance();
        }

        private IEnumerable<KeyValuePair<string, object>> GetMetaDataForRibbonAction(System.Type type)
        {
            var actionAttribute = type.GetCustomAttribute<RibbonGroupAttribute>();
            var captionAttribute = type.GetCustomAttribute<RibbonCaptionAttribute>();
            var glyphAttribute = type.GetCustomAttribute<RibbonGlyphAttribute>();
            // The page is read from the group value's attribute and the category from the page
            // value's, so without a RibbonGroupAttribute both stay null.
            var ribbonPageAttribute = actionAttribute?.RibbonGroup.GetAttribute<RibbonPageAttribute>();
            var ribbonCategoryAttribute = ribbonPageAttribute?.RibbonPage.GetAttribute<RibbonCategoryAttribute>();
            var ownerViewIdAttribute = type.GetCustomAttribute<RibbonOwnerViewIdAttribute>();
            var parentActionAttribute = type.GetCustomAttribute<RibbonItemParentAttribute>();
            var keyTipAttribute = type.GetCustomAttribute<RibbonKeyTipAttribute>();
            var isDynamicRibbonAction = type.GetCustomAttribute<IsDynamicRibbonActionAttribute>();
            var shortcutAttributes = type.GetCustomAttributes<ShortcutAttribute>();
            var contextMenuAttribute = type.GetCustomAttribute<AppearsOnContextMenuAttribute>();
            var invisibleActionAttribute = type.GetCustomAttribute<InvisibleActionAttribute>();
            var forTestingOnlyAttribute = type.GetCustomAttribute<RibbonForTestingOnlyAttribute>();

            // Every key is always present. For example, a type with only a RibbonCaptionAttribute
            // of "Print" gets Caption "Print", an empty Glyph, KeyTip and Shortcut, and 0 for
            // Group, Page, Category and Order. It also gets a Guid.Empty owner, a null parent,
            // small icon sizes and all flags false. Only the first ShortcutAttribute returned is
            // kept.
            return new Dictionary<string, object>
            {
              { "Caption", captionAttribute?.Caption ?? string.Empty },
              { "Glyph", glyphAttribute?.GlyphName ?? string.Empty },
              { "Group", actionAttribute?.RibbonGroup ?? 0 },
              { "Page", ribbonPageAttribute?.RibbonPage ?? 0 },
              { "Category", ribbonCategoryAttribute?.RibbonCategory ?? 0 },
              { "Owner", ownerViewIdAttribute?.OwnerViewId ?? System.Guid.Empty },
              { "ParentRibbonAction", parentActionAttribute?.ParentAction },
              { "Order", actionAttribute?.Order ?? 0 },
              { "KeyTip", keyTipAttribute?.KeyTip ?? string.Empty },
              { "IsDynamicRibbonAction", isDynamicRibbonAction != null },
              { "Shortcut", shortcutAttributes.FirstOrDefault()?.ToString() ?? string.Empty },
              { "IconSizes", glyphAttribute?.IconSizes ?? ClientInfrastructure.Content.IconSize.Small },
              { "AppearsOnContextMenu", contextMenuAttribute != null },
              { "OnlyAppearsOnContextMenu", contextMenuAttribute?.OnlyOnContextMenu ?? false },
              { "InvisibleAction", invisibleActionAttribute != null },
              { "ForTestingOnly", forTestingOnlyAttribute != null }
            };
        }
    }
}
