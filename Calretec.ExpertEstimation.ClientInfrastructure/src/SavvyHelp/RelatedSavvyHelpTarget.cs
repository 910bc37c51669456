using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp
{
    /// <summary>
    /// A help target listed beside the current help topic; the panel shows its description and
    /// opens the target when chosen.
    /// </summary>
    public class RelatedSavvyHelpTarget
    {
        public RelatedSavvyHelpTarget(SavvyHelpTarget target)
        {
            Target = target;
        }

        public SavvyHelpTarget Target { get; }

        public string Description => Target.GetDescription();

        public override string ToString() => Description;
    }
}
