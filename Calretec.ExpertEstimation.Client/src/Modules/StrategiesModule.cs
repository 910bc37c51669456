using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.DragAndDrop;
using Calretec.ExpertEstimation.Client.Features.Sync;
using Calretec.ExpertEstimation.Client.Features.Update;
using Module = Autofac.Module;

namespace Calretec.ExpertEstimation.Client.Modules
{
    /// <summary>
    /// Registers the client's paste, sync, update and drag-drop strategies and drop validations,
    /// each with the metadata of its attribute ([PasteStrategy], [SyncStrategy], [UpdateStrategy],
    /// [DragDropStrategy], [DropValidation]); the data type a strategy handles, when its attribute
    /// does not name it, is the type argument of its strategy base. Consumers pick a strategy by
    /// this metadata (Meta&lt;IPasteStrategy, IPasteMetadata&gt; ...). It also registers the Go To
    /// Definition navigation strategies, one per define type, and the project properties' out-of-date
    /// checks.
    /// </summary>
    public class StrategiesModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            Register<IPasteStrategy, PasteStrategyAttribute>(builder, nameof(IPasteMetadata.PasteDataType), PasteStrategy<object>.GetPasteDataType);
            Register<ISyncStrategy, SyncStrategyAttribute>(builder, nameof(ISyncMetadata.SyncDataType), SyncStrategy<object>.GetSyncDataType);
            Register<IDragDropStrategy, DragDropStrategyAttribute>(builder, nameof(IDragDropMetadata.DragDropDataType), DragDropStrategy<object>.GetDropDataType);
            Register<IDropValidation, DropValidationAttribute>(builder, nameof(IDropValidationMetadata.TargetType), GetDropValidationTargetType);
            Register<IUpdateStrategy, UpdateStrategyAttribute>(builder, null, null);

            // The rows' property updaters (project, direct schedule item, resource, code ...): each
            // hands an edited field to its update strategy.
            builder.RegisterAssemblyTypes(typeof(StrategiesModule).Assembly)
                .Where(t => !t.IsAbstract && t.IsClosedTypeOf(typeof(Infrastructure.PropertyUpdater.ItemPropertyUpdaterBase<,>)))
                .AsImplementedInterfaces()
                .InstancePerDependency();

            // Go To Definition: one navigation strategy per define type (the actions pick it by DefineType).
            builder.RegisterAssemblyTypes(typeof(StrategiesModule).Assembly)
                .AsClosedTypesOf(typeof(Infrastructure.Actions.GoToDefinition.IDefineNavigationStrategy<>))
                .InstancePerDependency();

            // The project properties screen's out-of-date checks, one per section.
            builder.RegisterAssemblyTypes(typeof(StrategiesModule).Assembly)
                .Where(t => !t.IsAbstract && typeof(ViewModels.ProjectProperties.Strategies.OutOfDateCheck.IProjectPropertiesOutOfDateCheckSectionStrategyBase).IsAssignableFrom(t))
                .As<ViewModels.ProjectProperties.Strategies.OutOfDateCheck.IProjectPropertiesOutOfDateCheckSectionStrategyBase>()
                .InstancePerDependency();
        }

        private static void Register<TService, TAttribute>(ContainerBuilder builder, string dataTypeKey, Func<Type, Type> dataTypeOf)
            where TAttribute : Attribute
        {
            builder.RegisterAssemblyTypes(typeof(StrategiesModule).Assembly)
                .Where(t => !t.IsAbstract && !t.IsGenericTypeDefinition && typeof(TService).IsAssignableFrom(t) && t.GetCustomAttribute<TAttribute>() != null)
                .As<TService>()
                .WithMetadata(t => MetadataOf(t.GetCustomAttribute<TAttribute>(), dataTypeKey, dataTypeKey == null ? null : dataTypeOf(t)))
                .InstancePerDependency();
        }

        /// <summary>
        /// The attribute's public properties by name; the data type is filled in when the
        /// attribute leaves it unset.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, object>> MetadataOf(Attribute attribute, string dataTypeKey, Type dataType)
        {
            var metadata = attribute.GetType()
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && p.Name != nameof(Attribute.TypeId))
                .ToDictionary(p => p.Name, p => p.GetValue(attribute));

            if (dataTypeKey != null && (!metadata.TryGetValue(dataTypeKey, out var value) || value == null))
            {
                metadata[dataTypeKey] = dataType;
            }

            return metadata;
        }

        /// <summary>
        /// The model a drop validation checks drops on (the type argument of DropValidationBase).
        /// </summary>
        private static Type GetDropValidationTargetType(Type validationType)
        {
            for (var type = validationType; type != null; type = type.BaseType)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(DropValidationBase<>))
                {
                    return type.GetGenericArguments()[0];
                }
            }

            return null;
        }
    }
}
