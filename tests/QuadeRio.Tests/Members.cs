using System.Reflection;

namespace QuadeRio.Tests
{
    /// <summary>Reads and writes the wizard's private members, as its own handlers do.</summary>
    static class Members
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object target, string name)
        {
            FieldInfo field = target.GetType().GetField(name, Any);
            if (field != null)
                return (T)field.GetValue(target);
            return (T)target.GetType().GetProperty(name, Any).GetValue(target, null);
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, Any).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, Any).Invoke(target, args);
        }
    }
}
