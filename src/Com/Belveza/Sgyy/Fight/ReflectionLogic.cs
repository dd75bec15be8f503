/*
 * Looks up a type by name, creates an instance of it with its parameterless constructor and calls
 * one named public method on it with a single argument.
 */
using System;
using System.Reflection;

namespace Com.Belveza.Sgyy.Fight
{
    /// <summary>
    /// 测试与Java的反射机制的实现
    /// </summary>
    public class ReflectionLogic
    {
        public ReflectionLogic()
        {

        }

        public static void test(string className, string methodMame, System.Object value)
        {
            Type type = Type.GetType(className);        
            Assembly asm = Assembly.GetAssembly(type);
            object instanse = asm.CreateInstance(className);
            MethodInfo info = type.GetMethod(methodMame);
            info.Invoke(instanse, new object[] { value });
        }
    }
}
