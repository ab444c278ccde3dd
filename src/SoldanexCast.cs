/*
 * Holds small cast and parse helpers: Checked returns the object as T, or null when it isn't a T.
 * Parse runs the string through the TypeDescriptor converter for T, logs and returns default(T)
 * when that throws NotSupportedException, and lets other exception types reach the caller.
 */
using System;
using System.ComponentModel;
using UnityEngine;

//cast(as, is) Utility
public static class SoldanexCast
{
    public static T Checked<T>(object sub_type) where T : class
    {
        return sub_type as T;
    }
    public static T Checked<T>(UnityEngine.Object context, object sub_type) where T : class
    {
        return sub_type as T;
    }

    public static T Parse<T>(string str)
    {
        TypeConverter tc = TypeDescriptor.GetConverter(typeof(T));
        try
        {
            return (T)tc.ConvertFromString(str);
        }
        catch (NotSupportedException exe)
        {
            Debug.LogException(exe);
        }
        return default(T);
    }

}
