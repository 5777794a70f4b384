// Stand-in for the device's Java class loader: maps Java class names to the C# stand-ins of this folder (marked [JavaClass]) for the UnityEngine Android bridge.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Android.Device
{
    /// <summary>Marks a C# class as the stand-in of the Java class of that name.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class JavaClassAttribute : Attribute
    {
        public JavaClassAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public static class JavaClasses
    {
        static readonly object gate = new object();
        static Dictionary<string, Type> byName;

        /// <summary>Adds or replaces a Java class (e.g. for a test).</summary>
        public static void Register(string javaName, Type type)
        {
            lock (gate)
            {
                Classes()[javaName] = type;
            }
        }

        /// <summary>The C# stand-in of a Java class, or null when the device has no such class.</summary>
        public static Type Find(string javaName)
        {
            if (javaName == null)
            {
                return null;
            }
            lock (gate)
            {
                Type type;
                Classes().TryGetValue(javaName, out type);
                return type;
            }
        }

        /// <summary>The Java name of a stand-in class (the C# name for other objects).</summary>
        public static string NameOf(Type type)
        {
            lock (gate)
            {
                foreach (KeyValuePair<string, Type> entry in Classes())
                {
                    if (entry.Value == type)
                    {
                        return entry.Key;
                    }
                }
            }
            return type.FullName;
        }

        static Dictionary<string, Type> Classes()
        {
            if (byName == null)
            {
                byName = new Dictionary<string, Type>();
                foreach (Type type in LoadableTypes(typeof(JavaClasses).Assembly))
                {
                    foreach (JavaClassAttribute attribute in type.GetCustomAttributes<JavaClassAttribute>(false))
                    {
                        byName[attribute.Name] = type;
                    }
                }
            }
            return byName;
        }

        static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                List<Type> types = new List<Type>();
                foreach (Type type in e.Types)
                {
                    if (type != null)
                    {
                        types.Add(type);
                    }
                }
                return types;
            }
        }
    }
}
