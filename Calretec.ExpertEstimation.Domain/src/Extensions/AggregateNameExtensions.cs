/*
 * Turns an aggregate type, given as a type argument or a Type, into its short CLR type name
 * without the namespace.
 */
using System;

using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Extensions
{
    public static class AggregateNameExtensions
    {
        public static string ToTypeName<TAggregate>() where TAggregate : IAggregate => ToTypeName(typeof(TAggregate));

        public static string ToTypeName(Type aggregateType) => aggregateType.Name;
    }
}
