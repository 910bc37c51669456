// Stands in for DevExpress.Data.Filtering (CriteriaOperator and its operands) as the client
// infrastructure (007) uses it: a filter criterion kept as its criteria-language text with its
// parameter values, or as a predicate; the stand-in grid does not evaluate criteria text.
using System;
using System.Linq;
using System.Linq.Expressions;

namespace DevExpress.Data.Filtering
{
    public abstract class CriteriaOperator
    {
        /// <summary>
        /// A criterion from criteria-language text ("Contains([Name], ?)") and the values of its
        /// '?' placeholders; empty text means no filter (null).
        /// </summary>
        public static CriteriaOperator Parse(string criteriaText, params object[] parameters)
        {
            if (string.IsNullOrWhiteSpace(criteriaText)) return null;
            // DevExpress parses the text into an operator tree and throws on bad syntax. This stub
            // keeps the text as written and never parses it, so malformed criteria pass without
            // error.
            return new ParsedCriteriaOperator(criteriaText, parameters ?? Array.Empty<object>());
        }

        public static CriteriaOperator FromLambda<T>(Expression<Func<T, bool>> predicate)
        {
            // DevExpress translates the lambda into criteria operators. This stub stores the
            // predicate as given, so ToString returns the expression's own text rather than
            // criteria language.
            return new LambdaCriteriaOperator<T>(predicate);
        }

        public static string ToString(CriteriaOperator criteria) => criteria?.ToString() ?? string.Empty;
    }

    public sealed class ParsedCriteriaOperator : CriteriaOperator
    {
        public ParsedCriteriaOperator(string text, object[] parameters)
        {
            Text = text;
            Parameters = parameters;
        }

        public string Text { get; }

        public object[] Parameters { get; }

        public override string ToString() => Text;
    }

    public sealed class LambdaCriteriaOperator<T> : CriteriaOperator
    {
        public LambdaCriteriaOperator(Expression<Func<T, bool>> predicate)
        {
            Predicate = predicate;
        }

        public Expression<Func<T, bool>> Predicate { get; }

        public override string ToString() => Predicate.ToString();
    }

    public sealed class OperandProperty : CriteriaOperator
    {
        public OperandProperty(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }

        public override string ToString() => "[" + PropertyName + "]";
    }

    public class OperandValue : CriteriaOperator
    {
        public OperandValue(object value)
        {
            Value = value;
        }

        public object Value { get; }

        public override string ToString() => Value is string s ? "'" + s.Replace("'", "''") + "'" : Convert.ToString(Value);
    }

    public sealed class ConstantValue : OperandValue
    {
        public ConstantValue(object value) : base(value)
        {
        }
    }

    public enum FunctionOperatorType
    {
        Contains,
        StartsWith,
        EndsWith,
        Upper,
        Lower
    }

    public sealed class FunctionOperator : CriteriaOperator
    {
        /// <summary>
        /// Operands that are not criteria (plain values) become OperandValue.
        /// </summary>
        public FunctionOperator(FunctionOperatorType operatorType, params object[] operands)
        {
            OperatorType = operatorType;
            Operands = operands.Select(o => o as CriteriaOperator ?? new OperandValue(o)).ToArray();
        }

        public FunctionOperatorType OperatorType { get; }

        public CriteriaOperator[] Operands { get; }

        public override string ToString() => OperatorType + "(" + string.Join(", ", Operands.Select(o => o?.ToString())) + ")";
    }

    public enum GroupOperatorType
    {
        And,
        Or
    }

    public sealed class GroupOperator : CriteriaOperator
    {
        public GroupOperator(GroupOperatorType operatorType, params CriteriaOperator[] operands)
        {
            OperatorType = operatorType;
            Operands = operands;
        }

        public GroupOperatorType OperatorType { get; }

        public CriteriaOperator[] Operands { get; }

        public override string ToString() =>
            string.Join(OperatorType == GroupOperatorType.And ? " AND " : " OR ", Operands.Where(o => o != null).Select(o => "(" + o + ")"));
    }
}
