/*
 * Holds an activity number and a relationship text. ToString joins them with the relationship
 * upper-cased, so 12 and "fs" give "12FS". A null relationship makes ToString throw.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Helpers
{
    internal class Predecessor
    {
        public Predecessor(int activityNumber, string relationship)
        {
            ActivityNumber = activityNumber;
            Relationship = relationship;
        }
        public int ActivityNumber { get; set; }
        public string Relationship { get; set; }
        public override string ToString()
        {
            return $"{ActivityNumber.ToString()}{Relationship.ToUpper()}";
        }
    }
}
