/*
 * Lazily creates one shared instance of T per closed generic type with double-checked locking;
 * passing true to Activator.CreateInstance lets T have a non-public parameterless constructor.
 */
using System;

namespace DorvaRo
{
    /// <summary>
    /// 单例基类
    /// </summary>
    /// <typeparam name="T">继承单例的类型</typeparam>
    public class Singleton<T> where T : class
    {
        /// <summary>与单例绑定的对象</summary>
        private static T instance;

        /// <summary>返回实例</summary>
        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (lockObject)
                    {
                        // The second check stops a thread that waited on the lock from creating
                        // another instance.
                        if (instance == null)
                        {
                            instance = (T)Activator.CreateInstance(typeof(T), true);
                        }
                    }
                }
                return instance;
            }
        }

        private static readonly object lockObject = new object();
    }

}
