/*
 * Registers in an Autofac container the Type objects of one assembly's public types whose names
 * end in ConversionPattern.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using Autofac;

namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    public static class ContainerBuilderExtensions
    {
        public const string ConversionPatternType = "ConversionPatternType";

        [SuppressMessage("Microsoft.Design",
            "CA1004:GenericMethodsShouldProvideTypeParameter")]
        public static void RegisterConversionPatterns<T>(this ContainerBuilder builder)
        {
            var patternTypes = GetConversionPatternTypes<T>();
            // Each Type is registered as a single instance under the name ConversionPatternType
            // with service Type, so all of them can be resolved together by that name.
            foreach (var patternType in patternTypes)
            {
                //These are all marker interfaces, not actually a reference to the implementing type
                builder.RegisterInstance(patternType).Named(ConversionPatternType, typeof(Type)).SingleInstance();
            }
        }

        [SuppressMessage("Microsoft.Design",
            "CA1004:GenericMethodsShouldProvideTypeParameter")]
        public static IEnumerable<Type> GetConversionPatternTypes<T>()
        {
            // T is used only to pick the assembly; any exported type named, for example,
            // FooConversionPattern matches.
            return typeof(T).Assembly.GetExportedTypes().Where(t => t.Name.EndsWith("ConversionPattern"));
        }
    }
}
