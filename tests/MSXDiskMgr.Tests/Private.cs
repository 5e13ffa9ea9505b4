using System.Reflection;

namespace MSXDiskMgr.Tests
{
    // The forms' private controls and handlers, reached as the forms themselves use them.
    internal static class Private
    {
        private const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Instance;

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Flags).GetValue(owner);
        }

        public static void Invoke(object owner, string name, params object[] args)
        {
            owner.GetType().GetMethod(name, Flags).Invoke(owner, args);
        }
    }
}
