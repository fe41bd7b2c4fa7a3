// Stand-in for the host's shared library (log, tools, menu types): a plain replacement with only the
// members the project and the other stand-ins use.
using System;
using System.Collections.Generic;

namespace LumosLIB.Kernel.Log
{
    public interface ILumosLog
    {
        void Info(string message);
    }

    public class LumosLogger : ILumosLog
    {
        private readonly string myName;

        private LumosLogger(string name)
        {
            myName = name;
        }

        public static ILumosLog getInstance(Type type)
        {
            return new LumosLogger(type.Name);
        }

        public void Info(string message)
        {
            Console.WriteLine("[" + myName + "] " + message);
        }
    }
}

namespace LumosLIB.Tools
{
    public static class ReflectionTools
    {
        public static bool implementsInterface(Type type, Type interfaceType)
        {
            return interfaceType.IsInterface && interfaceType.IsAssignableFrom(type);
        }
    }

    public class ReadOnlyDictionary<TKey, TValue> : System.Collections.ObjectModel.ReadOnlyDictionary<TKey, TValue>
    {
        public ReadOnlyDictionary(IDictionary<TKey, TValue> dictionary) : base(dictionary)
        {
        }
    }
}

namespace LumosLIB.GUI.Windows
{
    public enum MenuType
    {
        Softpult
    }
}
