// Stands in for MethodBoundaryAspect.Fody's aspect base and its arguments. No build-time weaving
// runs here, so an aspect's hooks are called only by code that calls them.
using System;
using System.Reflection;

namespace MethodBoundaryAspect.Fody.Attributes
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class | AttributeTargets.Assembly | AttributeTargets.Module)]
    public abstract class OnMethodBoundaryAspect : Attribute
    {
        public virtual void OnEntry(MethodExecutionArgs arg) { }
        public virtual void OnExit(MethodExecutionArgs arg) { }
        public virtual void OnException(MethodExecutionArgs arg) { }
    }

    public class MethodExecutionArgs
    {
        public object Instance { get; set; }
        public MethodBase Method { get; set; }
        public object[] Arguments { get; set; }
        public object ReturnValue { get; set; }
        public Exception Exception { get; set; }
    }
}
