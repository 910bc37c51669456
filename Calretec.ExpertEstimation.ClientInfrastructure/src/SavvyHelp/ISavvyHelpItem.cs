/*
 * One help entry: its title and content text, the target, element type and area it belongs to, and
 * a list of related help targets.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp;

public interface ISavvyHelpItem
{
    string Content { get; }
    SavvyHelpTarget Target { get; }
    SavvyHelpElementType ElementType { get; }
    SavvyHelpArea Area { get; }
    string Title { get; }
    List<RelatedSavvyHelpTarget> RelatedHelpTargets { get; }
}
