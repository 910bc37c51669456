/*
 * Configures the shared cache cleanup base for the expression parser cache. The period comes from
 * the "ExpressionParserCleanupPeriod" application setting, with a built-in default. The open
 * generic IExpressionParser<> is the container type, and "EPCCA" is the tag.
 */
using System;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;

namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    public sealed class ExpressionParserCacheCleanupAgent : CacheCleanupAgentBase
    {
        protected override int CleanupPeriod
        {
            get { return ApplicationConfigurationHelper.GetValueOrDefault("ExpressionParserCleanupPeriod", ApplicationConfigurationConstants.DefaultExpressionParserCleanupPeriod); }
        }

        protected override Type CacheContainer
        {
            get { return typeof(IExpressionParser<>); }
        }

        protected override string Tag
        {
            get { return "EPCCA"; }
        }
    }
}
