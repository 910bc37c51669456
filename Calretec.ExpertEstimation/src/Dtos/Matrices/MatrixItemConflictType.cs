/*
 * Flags, stored in a single byte, for the ways a matrix item conflicts. Kinds can occur together;
 * for example, Name | Location = 2 | 4 = 6.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Matrices;

[Flags]
public enum MatrixItemConflictType : byte
{
    [EnumMember]
    None = 0,

    [EnumMember]
    Equivalent = 1 << 0,

    [EnumMember]
    Name = 1 << 1,

    [EnumMember]
    Location = 1 << 2
}
