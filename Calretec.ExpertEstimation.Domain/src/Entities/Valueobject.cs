/*
 * Empty abstract base for value types; it declares no members.
 */
namespace Calretec.ExpertEstimation.Domain.Entities {
    public abstract class ValueObject {

        protected ValueObject() { }
    }
}
