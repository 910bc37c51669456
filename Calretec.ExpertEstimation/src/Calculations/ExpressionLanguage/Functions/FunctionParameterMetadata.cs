/*
 * Records one reflected parameter: its name, the text of any DescriptionAttribute, and whether its
 * type can be assigned to ICalculationContext, using Autofac's IsAssignableTo. FunctionMetadata
 * relies on IsContext to leave such parameters out of NonContextParameterTypeNames.
 */
using Autofac;

using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Extensions;

using System.ComponentModel;
using System.Reflection;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions
{
    public class FunctionParameterMetadata
    {
        public FunctionParameterMetadata(ParameterInfo parameterInfo)
        {
            ParameterInfo = parameterInfo;

            Name = parameterInfo.Name;
            Description = parameterInfo.GetCustomAttribute<DescriptionAttribute>().Coalesce(a => a.Description);

            // Assignability means a parameter typed as any implementation of ICalculationContext
            // counts as a context, not only the interface itself.
            IsContext = parameterInfo.ParameterType.IsAssignableTo<ICalculationContext>();
        }

        public ParameterInfo ParameterInfo { get; protected set; }

        public string Name { get; protected set; }

        public string Description { get; protected set; }

        public bool IsContext { get; protected set; }
    }
}
