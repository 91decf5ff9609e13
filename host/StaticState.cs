// A fresh start in the same process (the tests start the game many times): the game's static fields go
// back to the values they had when the program was first loaded, as a new process would have them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

static class StaticState
{
    static List<KeyValuePair<FieldInfo, object>> initial;

    public static void Reset()
    {
        if (initial == null)
        {
            initial = new List<KeyValuePair<FieldInfo, object>>();
            foreach (Type type in typeof(SdkCtrl).Assembly.GetTypes())
            {
                if (type.ContainsGenericParameters) continue;
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) initial.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
            }
            return;
        }
        foreach (KeyValuePair<FieldInfo, object> pair in initial) pair.Key.SetValue(null, Copy(pair.Value));
    }

    static object Copy(object value)
    {
        if (value is IList list && !(value is Array))
        {
            IList copy = (IList)Activator.CreateInstance(value.GetType());
            foreach (object item in list) copy.Add(item);
            return copy;
        }
        if (value is IDictionary dict)
        {
            IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());
            foreach (DictionaryEntry e in dict) copy.Add(e.Key, e.Value);
            return copy;
        }
        return value is Array array ? array.Clone() : value;
    }
}
