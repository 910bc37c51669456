/*
 * Attribute for classes, allowed several times per class and inherited by subclasses, each
 * instance holding one alias set only through its constructor.
 */
using System;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class FunctionAliasAttribute : Attribute
    {
        public string Alias
        {
            get;
            private set;
        }

        public FunctionAliasAttribute(string alias)
        {
            Alias = alias;
        }
    }
}
