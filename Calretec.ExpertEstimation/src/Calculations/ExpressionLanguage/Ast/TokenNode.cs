/*
 * A string constant printed as a define token: '#' followed by the value, which ConstantNode's
 * ToText writes. The value is wrapped in square brackets when IsUsableAsDefine rejects it.
 */
using System.Text;

using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
    public class TokenNode : ConstantNode<string>
    {
        public TokenNode(string value) : base(value)
        {
        }

        public override void ToText(StringBuilder sb)
        {
            bool isUsableAsDefine = Value.IsUsableAsDefine();
            sb.Append("#");
            if(!isUsableAsDefine)
            {
                sb.Append("[");
            }
            base.ToText(sb);
            if(!isUsableAsDefine)
            {
                sb.Append("]");
            }
        }

        public override Node Clone()
        {
            return new TokenNode(Value);
        }
    }
}
