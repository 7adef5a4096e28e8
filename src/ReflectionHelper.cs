using System;

public static class ReflectionHelper
{
    public static object CallMethodByName(object target, string methodName, object[] args)
    {
        return target.GetType().GetMethod(methodName).Invoke(target, args);
    }

    /// <summary>
    /// Creates a game type from its class name with its parameterless constructor.
    /// </summary>
    public static object GetInstance(string typeName)
    {
        return Activator.CreateInstance(Type.GetType(typeName));
    }
}
