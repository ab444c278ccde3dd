using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class SoldanexDebug
{
#if UNITY_EDITOR
    public const bool isEditor = true;
#else
    public const bool isEditor = false;
#endif

    public static bool isDevelop
    {
        get
        {
            return Debug.isDebugBuild;
        }
    }


    [System.Diagnostics.Conditional("DEBUG")]
    public static void Warning(bool condition, UnityEngine.Object context, string format, params object[] args)
    {
#if DEBUG
        if (!condition)
        {
            Debug.LogWarningFormat(context, format, args);
        }
#endif
    }
    [System.Diagnostics.Conditional("DEBUG")]
    public static void Warning(bool condition, string format, params object[] args)
    {
        Warning(condition, null, format, args);
    }
    [System.Diagnostics.Conditional("DEBUG")]
    public static void LogAtName(GameObject go, string name, string format, params object[] args)
    {
        if (go.name == name)
        {
            Debug.LogFormat(go, format, args);
        }
    }

    [System.Diagnostics.Conditional("DEBUG")]
    public static void DumpArray<T>(T array) where T : IEnumerable
    {
        string str = array.ToString() + ": ";
        foreach (var el in array)
        {
            str += SoldanexStr.TryTo(el) + ", ";
        }

        Debug.Log(str);
    }
    [System.Diagnostics.Conditional("DEBUG")]
    public static void DumpArrayWithIdx<T>(T array) where T : IEnumerable
    {
        int i = 0;
        string str = array.ToString() + ": ";
        foreach (var el in array)
        {
            str += i.ToString() + "," + SoldanexStr.TryTo(el) + " ";
            i++;
        }

        Debug.Log(str);
    }


    [System.Diagnostics.Conditional("SOLDANEX_DEBUG")]
    public static void LogIf(bool condition, string format, params object[] args)
    {
        if (condition)
            Debug.LogFormat(format, args);
    }
}
