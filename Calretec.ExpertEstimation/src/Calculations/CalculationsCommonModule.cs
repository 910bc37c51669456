/*
 * Registers the expression-language calculation services with Autofac as single instances. For the
 * open generic registrations, each closed type argument gets its own shared object.
 */
using Autofac;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;

namespace Calretec.ExpertEstimation.Calculations
{
    public class CalculationsCommonModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Registered as an open generic, so FormulaFactory<T> for each T is created once and
            // reused for that T.
            builder.RegisterGeneric(typeof(FormulaFactory<>)).As(
                typeof(IFormulaFactory<>)).SingleInstance();
            builder.RegisterGeneric(typeof(ExpressionParser<>)).As(typeof(IExpressionParser<>)).SingleInstance();
            builder.RegisterGeneric(typeof(FormulaTransformer<>)).As(typeof(IFormulaTransformer<>)).SingleInstance();
            builder.RegisterGeneric(typeof(FormulaValidator<>)).As(typeof(IFormulaValidator<>)).SingleInstance();

            builder.RegisterType<FunctionProvider>().AsImplementedInterfaces().SingleInstance();
            // The one wrapped object holds the assembly that contains this module, and every
            // component that asks for FunctionContainingAssembly receives it.
            builder.RegisterInstance(new FunctionContainingAssembly(typeof(CalculationsCommonModule).Assembly))
                .SingleInstance();
        }
    }
}
