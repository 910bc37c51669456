/*
 * Base type for every expression-language tree node. Each node compiles to a LINQ expression,
 * reports its children and result type, prints itself as source text or as an indented debug dump,
 * and clones itself.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
    public abstract class Node
    {
        public abstract Expression GetExpression();

        public abstract IEnumerable<Node> Children { get; }

        public abstract Type ReturnType { get; }

        public abstract void ToText(StringBuilder sb);

        public abstract Node Clone();

        internal abstract void ToString(StringBuilder sb, int indent);

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            ToString(sb, 0);
            return sb.ToString();
        }

        public void Transform(Action<Node> transform)
        {
            // Visits in pre-order. The action runs before Children is read, so a child the action
            // replaces is the one that gets visited next.
            transform(this);

            foreach(Node child in Children)
            {
                child.Transform(transform);
            }
        }
    }
}
