using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CommonPhrases
{
    /// <summary>
    /// Asks the screen of the scope which section its common phrases (user macros) are for.
    /// </summary>
    public class CommonPhrasesContextClientRequest : ScopedClientRequestBase
    {
        public CommonPhrasesContextClientRequest(Guid scopeId) : base(scopeId)
        {
        }

        public UserMacroSectionContext SectionContext { get; set; }
    }
}
