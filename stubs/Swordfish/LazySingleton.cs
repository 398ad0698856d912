// Stands in for Swordfish.NET.General's LazySingleton<T>: one instance of T, created on first use.
using System;

namespace Swordfish.NET.General
{
    public class LazySingleton<T> where T : class, new()
    {
        static readonly Lazy<T> _instance = new Lazy<T>(() => new T());

        public static T Instance => _instance.Value;
    }
}
