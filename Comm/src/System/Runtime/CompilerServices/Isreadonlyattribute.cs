/*
 * Marker attribute with no members, for types, parameters and properties; allowed once and not
 * inherited.
 */
using System;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Parameter | AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    sealed class IsReadOnlyAttribute : Attribute
    {
    }
}
