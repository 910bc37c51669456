/*
 * Binary arithmetic node of the expression syntax tree whose result is a nullable decimal, with
 * operator and operands held by the base class.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
    public class ArithmeticNode : DispatchBinaryNode
    {
        public ArithmeticNode(OperatorNode operatorNode, Node lhs, Node rhs) : base(operatorNode, lhs, rhs)
        {
        }

        public override System.Type ReturnType => typeof(decimal?);

        public override Node Clone()
        {
            // Both operands are cloned recursively, while the operator node is passed along as it
            // is.
            return new ArithmeticNode(this.OperatorNode, this.Lhs.Clone(), this.Rhs.Clone());
        }
    }
}
