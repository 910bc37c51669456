using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Attributes.SavvyHelp
{
    /// <summary>
    /// The help topic number of a SavvyHelpTarget member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SavvyHelpTargetIdAttribute : Attribute
    {
        public SavvyHelpTargetIdAttribute(int id)
        {
            Id = id;
        }

        public int Id { get; }
    }
}
