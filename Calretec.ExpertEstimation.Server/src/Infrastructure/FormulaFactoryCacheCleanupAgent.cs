/*
 * Configures the shared cache cleanup base for the formula factory cache. The period comes from
 * the "FormulaFactoryCleanupPeriod" application setting, with a built-in default. The open generic
 * IFormulaFactory<> is the container type, and "FFCCA" is the tag.
 */
using System;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;

namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    public sealed class FormulaFactoryCacheCleanupAgent : CacheCleanupAgentBase
    {
        protected override int CleanupPeriod
        {
            get { return ApplicationConfigurationHelper.GetValueOrDefault("FormulaFactoryCleanupPeriod", ApplicationConfigurationConstants.DefaultFormulaFactoryCleanupPeriod); }
        }

        protected override Type CacheContainer
        {
            get { return typeof(IFormulaFactory<>); }
        }

        protected override string Tag
        {
            get { return "FFCCA"; }
        }
    }
}
