/*
 * A binary comparison. Both operands are wrapped in ConvertToNullableDecimalNode so they compare
 * as decimal?. The result type is bool, and DispatchBinaryNode handles the operator.
 */
using System;
using System.Linq.Expressions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
    public class ComparisonNode : DispatchBinaryNode
    {
        public ComparisonNode(OperatorNode operatorNode, Node lhs, Node rhs) :
            base(operatorNode, new ConvertToNullableDecimalNode(lhs), new ConvertToNullableDecimalNode(rhs))
        {
        }

        public override Type ReturnType
        {
            get { return typeof (bool); }
        }

        public override Node Clone()
        {
            return new ComparisonNode(OperatorNode, Lhs.Clone(), Rhs.Clone());
        }
    }
}
