/*
 * Builds the import tool's Autofac registrations. A FileNameResolver is seeded with the import
 * file path, and the file checkers, entity mapping, Importer and Output are registered as shared
 * single instances. Mappers, parsers and handlers found by scanning assemblies get a new instance
 * per dependency. Resource template mappers are registered with a "ResourceType" metadata value
 * read from their attribute, so a consumer asking for Meta dependencies can pick one by resource
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Import.IO;
using Calretec.ExpertEstimation.Import.Mappers;

namespace Calretec.ExpertEstimation.Import
{
    public class AutofacModule : Autofac.Module
    {
        /// <summary>
        /// Path of the import file from the command line; it is used only to construct the
        /// FileNameResolver instance.
        /// </summary>
        private readonly string _eeFile;

        public AutofacModule(string eeFile)
        {
            _eeFile = eeFile;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // Meta<T, TMetadata> dependencies are served by Autofac itself: the resource template
            // mappers below are chosen by resource type through ResourceTemplateMapperMetadata.
            builder.RegisterInstance(new FileNameResolver(_eeFile))
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<ValidFileChecker>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<FileExistanceChecker>()
                .AsImplementedInterfaces()
                .SingleInstance();

            // Registers every type in the Program assembly whose name ends in "Map" or
            // "Convention" under all its interfaces, as one shared instance each.
            builder.RegisterAssemblyTypes(typeof(Program).Assembly)
                .Where(t => t.Name.EndsWith("Map") || t.Name.EndsWith("Convention"))
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<Model.VOProject>().SingleInstance();

            builder.RegisterType<FileWrapper>()
                .AsImplementedInterfaces()
                .SingleInstance();
                
            builder.RegisterType<Sytarix.DbServerFactory>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<Sytarix.SytarixEntityMapper>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<Importer>().SingleInstance();
            builder.RegisterType<Output>().AsImplementedInterfaces().SingleInstance();

            // Each consumer gets its own ArrayParser.
            builder.RegisterType<ArrayParser>()
                .AsImplementedInterfaces()
                .InstancePerDependency();

            // Registers everything in the mappers namespace except resource template mappers.
            // Those get their own registration below with metadata; without this filter they would
            // also be registered here without it.
            builder.RegisterAssemblyTypes(typeof(ResourceMapper).Assembly)
                .InNamespaceOf<ResourceMapper>()
                .Where(t => !t.IsAssignableTo<IResourceTemplateMapper>())
                .AsImplementedInterfaces()
                .InstancePerDependency();

            builder.RegisterAssemblyTypes(typeof(IResourceTemplateMapper).Assembly)
                .Where(t => t.IsAssignableTo<IResourceTemplateMapper>())
                .As<IResourceTemplateMapper>()
                .WithMetadata(GetResourceTemplateMapperMetadata)
                .InstancePerDependency();

            // Handlers are found by namespace. Importer receives them all as an array and runs
            // them by their Order.
            builder.RegisterAssemblyTypes(typeof(ResourceMapper).Assembly)
                .InNamespaceOf<Handlers.IHandler>()
                .AsImplementedInterfaces()
                .InstancePerDependency();
        }

        /// <summary>
        /// Builds the metadata for one resource template mapper type. It throws
        /// InvalidOperationException for a type with no base type. A type lacking
        /// ResourceTemplateMapperAttribute fails when the attribute's ResourceType is read.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, object>> GetResourceTemplateMapperMetadata(Type type)
        {
            if (type.BaseType == null)
            {
                throw new InvalidOperationException();
            }

            return new Dictionary<string, object>
            {
                { "ResourceType", type.GetCustomAttribute<ResourceTemplateMapperAttribute>().ResourceType }
            };
        }
    }
}
