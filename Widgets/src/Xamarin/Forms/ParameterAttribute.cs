/*
 * An internal attribute, allowed only on parameters, that stores the name string given to its
 * constructor.
 */
using System;

namespace Xamarin.Forms;

[AttributeUsage(AttributeTargets.Parameter)]
internal sealed class ParameterAttribute : Attribute
{
    public string Name { get; }

    public ParameterAttribute(string name) => Name = name;
}
