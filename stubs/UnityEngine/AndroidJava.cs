// Stand-in for the Unity engine (UnityEngine.AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy, AndroidJNI, jvalue): Java calls by class and method name are routed by reflection to the device stand-ins registered in Android.Device.JavaClasses.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Android.Device;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    /// <summary>One JNI argument; the field read depends on the method signature.</summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct jvalue
    {
        [FieldOffset(0)] public bool z;
        [FieldOffset(0)] public sbyte b;
        [FieldOffset(0)] public char c;
        [FieldOffset(0)] public short s;
        [FieldOffset(0)] public int i;
        [FieldOffset(0)] public long j;
        [FieldOffset(0)] public float f;
        [FieldOffset(0)] public double d;
        [FieldOffset(0)] public IntPtr l;
    }

    /// <summary>A Java-side failure: unknown class, method or field.</summary>
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;
        internal readonly Type javaType;
        internal object instance;

        /// <summary>Creates a Java object: the registered class is looked up and constructed with the arguments.</summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            javaType = AndroidJavaBridge.FindClass(className);
            instance = AndroidJavaBridge.Construct(javaType, className, args);
        }

        /// <summary>A handle on a class only (AndroidJavaClass, proxy interfaces).</summary>
        internal AndroidJavaObject(string className, Type javaType)
        {
            this.className = className;
            this.javaType = javaType;
        }

        /// <summary>Wraps an object handed back by the Java side.</summary>
        internal AndroidJavaObject(object instance)
        {
            this.instance = instance;
            javaType = instance.GetType();
            className = JavaClasses.NameOf(javaType);
        }

        /// <summary>The Java-side object (for the device stand-ins).</summary>
        internal object Instance
        {
            get { return instance; }
        }

        public void Call(string methodName, params object[] args)
        {
            AndroidJavaBridge.Invoke(javaType, Target(methodName), className, methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return AndroidJavaBridge.ToReturn<T>(AndroidJavaBridge.Invoke(javaType, Target(methodName), className, methodName, args));
        }

        public void CallStatic(string methodName, params object[] args)
        {
            AndroidJavaBridge.Invoke(javaType, null, className, methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return AndroidJavaBridge.ToReturn<T>(AndroidJavaBridge.Invoke(javaType, null, className, methodName, args));
        }

        public T Get<T>(string fieldName)
        {
            return AndroidJavaBridge.ToReturn<T>(AndroidJavaBridge.GetField(javaType, Target(fieldName), className, fieldName));
        }

        public T GetStatic<T>(string fieldName)
        {
            return AndroidJavaBridge.ToReturn<T>(AndroidJavaBridge.GetField(javaType, null, className, fieldName));
        }

        public IntPtr GetRawObject()
        {
            return instance != null ? AndroidJavaBridge.HandleOf(instance) : GetRawClass();
        }

        public IntPtr GetRawClass()
        {
            if (javaType == null)
            {
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
            }
            return AndroidJavaBridge.HandleOf(javaType);
        }

        public void Dispose()
        {
            // Only drops the Java-side object: later instance calls and Get throw from Target, and
            // GetRawObject falls back to the class handle; Unity releases its JNI references here.
            instance = null;
        }

        object Target(string memberName)
        {
            if (instance == null)
            {
                throw new AndroidJavaException("java.lang.NullPointerException: '" + memberName + "' called on a class or a disposed object of " + className);
            }
            return instance;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className, AndroidJavaBridge.FindClass(className))
        {
        }

        /// <summary>A proxy's interface: Java interfaces need no registered class.</summary>
        internal AndroidJavaClass(string interfaceName, bool isInterface)
            : base(interfaceName, JavaClasses.Find(interfaceName))
        {
        }
    }

    /// <summary>A C# object that implements a Java interface: the Java side calls its methods by name through Invoke.</summary>
    public class AndroidJavaProxy
    {
        public readonly AndroidJavaClass javaInterface;

        public AndroidJavaProxy(string javaInterface)
            : this(new AndroidJavaClass(javaInterface, true))
        {
        }

        public AndroidJavaProxy(AndroidJavaClass javaInterface)
        {
            this.javaInterface = javaInterface;
        }

        /// <summary>Called by the Java side: runs the C# method of that name on this proxy.</summary>
        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            args = args ?? new object[0];
            object[] converted;
            MethodInfo method = AndroidJavaBridge.FindMethod(GetType(), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, methodName, args, out converted);
            if (method == null)
            {
                throw new AndroidJavaException("No such proxy method: " + javaInterface.className + "." + methodName + " with " + args.Length + " argument(s)");
            }
            object result = AndroidJavaBridge.Run(method, this, converted);
            if (result == null || method.ReturnType == typeof(void))
            {
                return null;
            }
            return result as AndroidJavaObject ?? new AndroidJavaObject(result);
        }

        /// <summary>Whether this proxy has a method of that name (for the device stand-ins).</summary>
        internal bool HasMethod(string methodName)
        {
            foreach (MethodInfo method in GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (method.Name == methodName)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public static class AndroidJNI
    {
        /// <summary>Answers a method id for the class, or zero when it has no such instance method (like JNI).</summary>
        public static IntPtr GetMethodID(IntPtr clazz, string name, string sig)
        {
            Type type = AndroidJavaBridge.ObjectOf(clazz) as Type;
            if (type == null)
            {
                throw new AndroidJavaException("java.lang.IllegalArgumentException: not a class handle: " + clazz);
            }
            // Matches the name alone among public instance methods and ignores sig, so the id can
            // stand for any overload; JNI needs the name and the signature both to match.
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                if (method.Name == name)
                {
                    return AndroidJavaBridge.HandleOf(new AndroidJavaBridge.MethodRef(type, name, sig));
                }
            }
            return IntPtr.Zero;
        }

        public static void CallVoidMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
        {
            object target = AndroidJavaBridge.ObjectOf(obj);
            AndroidJavaBridge.MethodRef method = AndroidJavaBridge.ObjectOf(methodID) as AndroidJavaBridge.MethodRef;
            if (target == null || method == null)
            {
                throw new AndroidJavaException("java.lang.NullPointerException: CallVoidMethod with an unknown object or method id");
            }
            // The id's signature only says how to read each jvalue; the method is then found again
            // by name and converted arguments, so another overload of that name can run, unlike
            // JNI, which calls the exact method.
            object[] values = AndroidJavaBridge.FromJValues(method.signature, args ?? new jvalue[0]);
            AndroidJavaBridge.Invoke(method.type, target, JavaClasses.NameOf(method.type), method.name, values);
        }
    }

    /// <summary>The reflection behind the bridge: lookup, argument conversion and raw handles.</summary>
    internal static class AndroidJavaBridge
    {
        internal sealed class MethodRef
        {
            public readonly Type type;
            public readonly string name;
            public readonly string signature;

            public MethodRef(Type type, string name, string signature)
            {
                this.type = type;
                this.name = name;
                this.signature = signature;
            }
        }

        static readonly object gate = new object();
        static readonly Dictionary<object, IntPtr> handles = new Dictionary<object, IntPtr>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<IntPtr, object> objects = new Dictionary<IntPtr, object>();
        static long lastHandle = 0x100000; // above the ids the native surface stand-in hands out

        public static Type FindClass(string className)
        {
            Type type = JavaClasses.Find(className);
            if (type == null)
            {
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
            }
            return type;
        }

        public static object Construct(Type type, string className, object[] args)
        {
            args = args ?? new object[0];
            foreach (ConstructorInfo constructor in type.GetConstructors())
            {
                object[] converted;
                if (TryConvertArgs(constructor.GetParameters(), args, out converted))
                {
                    try
                    {
                        return constructor.Invoke(converted);
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                        throw;
                    }
                }
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: no constructor with " + args.Length + " argument(s) in class " + className);
        }

        /// <summary>Calls a static method (target null) or an instance method by Java name.</summary>
        public static object Invoke(Type type, object target, string className, string methodName, object[] args)
        {
            args = args ?? new object[0];
            bool isStatic = target == null;
            object[] converted;
            MethodInfo method = FindMethod(type, BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance), methodName, args, out converted);
            if (method == null)
            {
                throw new AndroidJavaException("java.lang.NoSuchMethodError: no " + (isStatic ? "static" : "non-static")
                    + " method with name='" + methodName + "' and " + args.Length + " argument(s) in class " + className);
            }
            return Run(method, target, converted);
        }

        public static MethodInfo FindMethod(Type type, BindingFlags flags, string methodName, object[] args, out object[] converted)
        {
            // Takes the first name match whose arguments convert, in GetMethods order, which .NET
            // does not fix; Unity calls only the method whose Java signature fits the argument
            // types.
            foreach (MethodInfo method in type.GetMethods(flags))
            {
                if (method.Name == methodName && TryConvertArgs(method.GetParameters(), args, out converted))
                {
                    return method;
                }
            }
            converted = null;
            return null;
        }

        public static object Run(MethodInfo method, object target, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        public static object GetField(Type type, object target, string className, string fieldName)
        {
            BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            FieldInfo field = type.GetField(fieldName, flags);
            if (field != null)
            {
                return field.GetValue(target);
            }
            // When no public field matches, a public property of that name is read; Unity reads
            // Java fields only.
            PropertyInfo property = type.GetProperty(fieldName, flags);
            if (property != null)
            {
                return property.GetValue(target);
            }
            throw new AndroidJavaException("java.lang.NoSuchFieldError: no " + (target == null ? "static " : "") + "field with name='" + fieldName + "' in class " + className);
        }

        static bool TryConvertArgs(ParameterInfo[] parameters, object[] args, out object[] converted)
        {
            converted = null;
            if (parameters.Length != args.Length)
            {
                return false;
            }
            object[] values = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                if (!TryConvert(args[i], parameters[i].ParameterType, out values[i]))
                {
                    return false;
                }
            }
            converted = values;
            return true;
        }

        /// <summary>Java objects are unwrapped or wrapped to fit the parameter; primitives are converted.</summary>
        static bool TryConvert(object value, Type target, out object result)
        {
            result = value;
            if (value == null)
            {
                return !target.IsValueType || Nullable.GetUnderlyingType(target) != null;
            }
            if (target.IsInstanceOfType(value))
            {
                return true;
            }
            AndroidJavaObject wrapper = value as AndroidJavaObject;
            if (wrapper != null && wrapper.instance != null && target.IsInstanceOfType(wrapper.instance))
            {
                result = wrapper.instance;
                return true;
            }
            if (target == typeof(AndroidJavaObject))
            {
                result = new AndroidJavaObject(value);
                return true;
            }
            // Any numeric primitive becomes any other: an int 5 fits a long parameter, and a
            // double 2.5 given for an int becomes 2 by round-half-to-even; a value out of range
            // throws OverflowException. Unity builds the Java signature from the C# types, so such
            // a mismatch finds no method.
            if (target.IsPrimitive && value.GetType().IsPrimitive && (target == typeof(bool)) == (value is bool))
            {
                result = Convert.ChangeType(value, target);
                return true;
            }
            return false;
        }

        public static T ToReturn<T>(object result)
        {
            if (result == null)
            {
                return default(T);
            }
            if (result is T)
            {
                return (T)result;
            }
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(result);
            }
            AndroidJavaObject wrapper = result as AndroidJavaObject;
            if (wrapper != null && wrapper.instance is T)
            {
                return (T)wrapper.instance;
            }
            // A result of any other type reads as its ToString() here; Unity looks the method up
            // with a String return type and throws on a mismatch.
            if (typeof(T) == typeof(string))
            {
                return (T)(object)result.ToString();
            }
            return (T)Convert.ChangeType(result, typeof(T));
        }

        /// <summary>A stable non-zero handle for a Java object, class or method id.</summary>
        public static IntPtr HandleOf(object value)
        {
            lock (gate)
            {
                IntPtr handle;
                // Keyed by reference to the object, so two wrappers of one object share a handle,
                // and the handle still resolves after Dispose; in Unity each wrapper holds its own
                // global reference.
                if (!handles.TryGetValue(value, out handle))
                {
                    handle = new IntPtr(++lastHandle);
                    handles[value] = handle;
                    objects[handle] = value;
                }
                return handle;
            }
        }

        public static object ObjectOf(IntPtr handle)
        {
            lock (gate)
            {
                object value;
                objects.TryGetValue(handle, out value);
                return value;
            }
        }

        /// <summary>Reads the JNI arguments by the kinds in the signature, e.g. "(ILjava/lang/String;)V".</summary>
        public static object[] FromJValues(string signature, jvalue[] args)
        {
            List<char> kinds = new List<char>();
            int i = signature.IndexOf('(') + 1;
            while (i > 0 && i < signature.Length && signature[i] != ')')
            {
                char kind = signature[i];
                if (kind == '[')
                {
                    while (signature[i] == '[')
                    {
                        i++;
                    }
                    kind = 'L';
                }
                if (signature[i] == 'L')
                {
                    i = signature.IndexOf(';', i);
                }
                kinds.Add(kind);
                i++;
            }
            if (kinds.Count != args.Length)
            {
                throw new AndroidJavaException("java.lang.IllegalArgumentException: signature " + signature + " takes " + kinds.Count + " argument(s), got " + args.Length);
            }
            object[] values = new object[args.Length];
            for (int k = 0; k < args.Length; k++)
            {
                jvalue v = args[k];
                switch (kinds[k])
                {
                    case 'Z': values[k] = v.z; break;
                    case 'B': values[k] = v.b; break;
                    case 'C': values[k] = v.c; break;
                    case 'S': values[k] = v.s; break;
                    case 'I': values[k] = v.i; break;
                    case 'J': values[k] = v.j; break;
                    case 'F': values[k] = v.f; break;
                    case 'D': values[k] = v.d; break;
                    default: values[k] = ObjectOf(v.l) ?? (v.l == IntPtr.Zero ? null : (object)v.l); break;
                }
            }
            return values;
        }
    }
}
