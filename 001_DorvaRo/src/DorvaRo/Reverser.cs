/*
 * Orders objects of T by one public instance field or property read through reflection, comparing
 * the two values with CaseInsensitiveComparer. The constructors fix the type to reflect on (given
 * directly, found by name, or taken from a sample instance) together with the member name and
 * direction; a nonzero direction swaps the operands, reversing the order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace DorvaRo
{
    internal class Reverser<T> : IComparer<T>
    {
        Type type;
        ReverserInfo info;

        public Reverser(Type type, string name, ReverserInfo.Direction direction)
        {
            this.type = type;
            info.name = name;
            if (direction != 0)
                info.direction = direction;
        }

        public Reverser(string className, string name, ReverserInfo.Direction direction)
        {
            try
            {
                // With throwOnError true an unknown name throws; it is rethrown as a plain
                // Exception carrying only the message.
                type = Type.GetType(className, true);
                info.name = name;
                info.direction = direction;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public Reverser(T t, string name, ReverserInfo.Direction direction)
        {
            type = t.GetType();
            info.name = name;
            info.direction = direction;
        }

        int IComparer<T>.Compare(T t1, T t2)
        {
            // Both objects must expose the named member on the stored type; string values compare
            // ignoring case.
            object obj1 = type.InvokeMember(info.name, BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, t1, null);
            object obj2 = type.InvokeMember(info.name, BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, t2, null);
            if (info.direction != 0)
            {
                Swap(ref obj1, ref obj2);
            }

            return new CaseInsensitiveComparer().Compare(obj1, obj2);
        }

        void Swap(ref object x, ref object y)
        {
            object t = null;
            t = x;
            x = y;
            y = t;
        }
    }
}
