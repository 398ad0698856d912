/*
 * Marker attribute with no members, allowed once per type and not inherited by derived types.
 */
using System;

namespace Microsoft.CodeAnalysis
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    sealed class EmbeddedAttribute : Attribute
    {
    }
}
