// Stands in for ExpressMapper's Mapper (Register, Instantiate, Compile, Map) and its .Map extension.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ExpressMapper
{
    public interface IMemberConfiguration<T, TN>
    {
        /// <summary>Builds the destination with this function instead of a parameterless constructor.</summary>
        IMemberConfiguration<T, TN> Instantiate(Func<T, TN> constructor);
    }

    /// <summary>
    /// Maps an object onto a new or given one by copying the public properties they share by
    /// name. Lists become new lists and nested objects new objects, mapped the same way.
    /// </summary>
    public static class Mapper
    {
        private static readonly ConcurrentDictionary<(Type, Type), Func<object, object>> Constructors = new ConcurrentDictionary<(Type, Type), Func<object, object>>();

        private sealed class Registration<T, TN> : IMemberConfiguration<T, TN>
        {
            public IMemberConfiguration<T, TN> Instantiate(Func<T, TN> constructor)
            {
                Constructors[(typeof(T), typeof(TN))] = src => constructor((T)src);
                return this;
            }
        }

        public static IMemberConfiguration<T, TN> Register<T, TN>() => new Registration<T, TN>();

        /// <summary>Maps are worked out when used, so there is nothing left to prepare.</summary>
        public static void Compile() { }

        public static TN Map<T, TN>(T src) => (TN)MapValue(src, typeof(T), typeof(TN), null, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));

        public static TN Map<T, TN>(T src, TN dest) => (TN)MapValue(src, typeof(T), typeof(TN), dest, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));

        private static object MapValue(object src, Type srcType, Type destType, object dest, Dictionary<object, object> mapped)
        {
            if (src == null)
                return dest;
            var type = src.GetType();
            if (type.IsValueType || src is string || src is Type || src is Delegate)
                return src;
            if (mapped.TryGetValue(src, out var done))
                return done;
            if (src is IEnumerable items)
                return MapList(items, destType, mapped);
            if (dest == null)
            {
                if (Constructors.TryGetValue((srcType, destType), out var ctor) || Constructors.TryGetValue((type, type), out ctor))
                    dest = ctor(src);
                else if (destType.IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                    dest = Activator.CreateInstance(type);
                else if (!destType.IsAbstract && !destType.IsInterface && destType.GetConstructor(Type.EmptyTypes) != null)
                    dest = Activator.CreateInstance(destType);
                else
                    return src;
            }
            mapped[src] = dest;
            foreach (var to in dest.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!to.CanWrite || to.SetMethod?.IsPublic != true || to.GetIndexParameters().Length > 0)
                    continue;
                var from = type.GetProperty(to.Name, BindingFlags.Public | BindingFlags.Instance);
                if (from == null || !from.CanRead || from.GetMethod?.IsPublic != true || from.GetIndexParameters().Length > 0)
                    continue;
                var value = MapValue(from.GetValue(src), from.PropertyType, to.PropertyType, null, mapped);
                if (value == null || to.PropertyType.IsInstanceOfType(value))
                    to.SetValue(dest, value);
            }
            return dest;
        }

        private static object MapList(IEnumerable items, Type destType, Dictionary<object, object> mapped)
        {
            var element = ElementType(destType) ?? ElementType(items.GetType()) ?? typeof(object);
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
            mapped[items] = list;
            foreach (var item in items)
                list.Add(MapValue(item, item?.GetType() ?? element, element, null, mapped));
            if (destType.IsArray)
            {
                var array = Array.CreateInstance(element, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            return list;
        }

        private static Type ElementType(Type type)
        {
            if (type.IsArray)
                return type.GetElementType();
            return type.GetInterfaces().Concat(new[] { type })
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))?.GetGenericArguments()[0];
        }
    }
}

namespace ExpressMapper.Extensions
{
    public static class ExpressmapperExtensions
    {
        public static TN Map<T, TN>(this T source) => Mapper.Map<T, TN>(source);

        public static TN Map<T, TN>(this T source, TN destination) => Mapper.Map<T, TN>(source, destination);
    }
}
