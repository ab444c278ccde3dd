/*
 * Parses enum names with fallback defaults, steps to the next value cyclically, and turns enum
 * values into names. ToString builds one delegate per enum type on first use from dynamically
 * emitted IL and stores it in the shared _ToStringFromEnumMethods dictionary; for flag enums null
 * is stored, and those go through the framework ToString with spaces removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Enum
/// </summary>
public static class SoldanexEnum
{
    /// <summary>
    /// Enum.TryParse here is case-sensitive and also accepts numeric strings; on failure the string
    /// and type are logged before default_val is returned, while the TryParse forms stay silent.
    /// </summary>
    public static T Parse<T>(string str, T default_val) where T : struct
    {
        if (Enum.TryParse<T>(str, out var result))
            return result;

        UnityEngine.Debug.LogErrorFormat("Cannot parse {0} as {1}", str, typeof(T).ToString());
        return default_val;
    }
    public static T TryParse<T>(string str, T default_val) where T : struct
    {
        if (Enum.TryParse<T>(str, out var result))
            return result;

        return default_val;
    }
    /// <summary>
    /// On failure result is overwritten with default_val, so callers always get a usable value, and
    /// the bool tells which case happened.
    /// </summary>
    public static bool TryParse<T>(out T result, string str, T default_val) where T : struct
    {
        if (Enum.TryParse<T>(str, out result))
            return true;

        result = default_val;
        return false;
    }


    /// <summary>
    /// An empty nullable gives null here, but an empty string from the ToString overload below.
    /// </summary>
    public static string ToStringOrNull<T>(this Nullable<T> value) where T : struct
    {
        if (value.HasValue)
        {
            return ToString<T>(value.Value);
        }

        return null;
    }

    public static string ToString<T>(this Nullable<T> value) where T : struct
    {
        if (value.HasValue)
        {
            return ToString<T>(value.Value);
        }

        return "";
    }

    /// <summary>
    /// The struct constraint also admits non-enum types, so those are rejected here with
    /// ArgumentException.
    /// </summary>
    public static string ToString<T>(this T value) where T : struct
    {
        var type = typeof(T);
        if (!type.IsEnum)
        {
            throw new ArgumentException("value must be a enum type");
        }

        Delegate func;
        if (!_ToStringFromEnumMethods.TryGetValue(type, out func))
        {
            // Only enums without [Flags] get a compiled converter; a flags enum caches null, so
            // later calls skip the attribute check and go straight to the fallback.
            if (type.GetCustomAttributes(typeof(FlagsAttribute), false).Length == 0)
            {
                func = CreateToStringFromEnumFunc<T>();
            }

            _ToStringFromEnumMethods[type] = func;
        }

        // フラグ属性が指定されているなどで
        // 高度な文字列変換が必要であればToString()する
        if (func == null)
        {
            // Framework text for combined flags such as "A, B" becomes "A,B".
            return value.ToString().Replace(" ", "");
        }

        return ((Func<T, string>)func)(value);
    }

    // 型の中身を列挙し、switch構文と等価なメソッドを
    // 動的に作成して、高速な文字列変換を実現する
    static Func<T, string> CreateToStringFromEnumFunc<T>()
    {
        // Emits a method that takes the enum value and returns its name; the argument is widened
        // to long so every underlying type compares the same way.
        var type = typeof(T);

        var dynamic = new System.Reflection.Emit.DynamicMethod(
            "ToStringFromEnum",
            typeof(string),
            new[] { type });

        var il = dynamic.GetILGenerator();
        // Values and names are read in the same order, so values[i] pairs with names[i].
        var values = ((T[])Enum.GetValues(type)).Select(el => Convert.ToInt64(el)).ToList();
        var names = type.GetEnumNames();

        var retLabel = il.DefineLabel();

        // The switch table is used only when each value equals its position, e.g. 0,1,2; sets such
        // as 0,2,5 or 1,2,3 use the compare chain.
        if (values.Where((el, i) => el != i).Any())
        {
            // 離散した値なら値ごとに比較する
            var retLocal = il.DeclareLocal(typeof(string));
            // Each step compares the argument with one value; a match stores that name and jumps
            // to the return, and a miss falls through to the next. With duplicate values the first
            // name wins, and no match throws InvalidOperationException.
            for (int i = 0; i < values.Count; i++)
            {
                il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
                il.Emit(System.Reflection.Emit.OpCodes.Conv_I8);
                il.Emit(System.Reflection.Emit.OpCodes.Ldc_I8, values[i]);
                il.Emit(System.Reflection.Emit.OpCodes.Ceq);

                var currLabel = il.DefineLabel();
                il.Emit(System.Reflection.Emit.OpCodes.Brfalse, currLabel);

                il.Emit(System.Reflection.Emit.OpCodes.Ldstr, names[i]);
                il.Emit(System.Reflection.Emit.OpCodes.Stloc, retLocal);
                il.Emit(System.Reflection.Emit.OpCodes.Br, retLabel);

                il.MarkLabel(currLabel);
            }

            il.ThrowException(typeof(InvalidOperationException));
            il.MarkLabel(retLabel);
            il.Emit(System.Reflection.Emit.OpCodes.Ldloc, retLocal);
            il.Emit(System.Reflection.Emit.OpCodes.Ret);
        }
        else
        {
            // 連続した値であればswitch命令のジャンプテーブルに最適
            var l1 = il.DefineLabel();
            // Range guard: an argument below 0 or above names.Length - 1 jumps to l1 and throws,
            // so the switch below only sees valid indexes.
            il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
            il.Emit(System.Reflection.Emit.OpCodes.Conv_I8);
            il.Emit(System.Reflection.Emit.OpCodes.Ldc_I4, 0);
            il.Emit(System.Reflection.Emit.OpCodes.Conv_I8);
            il.Emit(System.Reflection.Emit.OpCodes.Clt);
            il.Emit(System.Reflection.Emit.OpCodes.Brtrue, l1);
            il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
            il.Emit(System.Reflection.Emit.OpCodes.Conv_I8);
            il.Emit(System.Reflection.Emit.OpCodes.Ldc_I4, names.Length - 1);
            il.Emit(System.Reflection.Emit.OpCodes.Conv_I8);
            il.Emit(System.Reflection.Emit.OpCodes.Cgt);
            il.Emit(System.Reflection.Emit.OpCodes.Brtrue, l1);
            il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);

            // One label per name plus l2 at the end; switch jumps to labels[value], where each
            // block loads that name and returns. l2 stands for index names.Length, which the guard
            // already rules out, and it throws.
            var labels = new System.Reflection.Emit.Label[names.Length + 1];
            for (var i = 0; i < names.Length; i++)
            {
                labels[i] = il.DefineLabel();
            }

            var l2 = il.DefineLabel();
            labels[labels.Length - 1] = l2;
            il.Emit(System.Reflection.Emit.OpCodes.Switch, labels);
            for (var i = 0; i < names.Length; i++)
            {
                il.MarkLabel(labels[i]);
                il.Emit(System.Reflection.Emit.OpCodes.Ldstr, names[i]);
                il.Emit(System.Reflection.Emit.OpCodes.Ret);
            }

            il.MarkLabel(l2);
            il.ThrowException(typeof(InvalidOperationException));

            il.MarkLabel(l1);
            il.ThrowException(typeof(InvalidOperationException));
        }

        // The delegate type is Func<T, string> closed over the concrete enum type.
        var delegateType = typeof(Func<,>).MakeGenericType(new[] { type, typeof(string) });
        return (Func<T, string>)dynamic.CreateDelegate(delegateType);
    }
    /// <summary>
    /// Maps each enum type to its compiled converter, or to null for flag enums; filled lazily by
    /// ToString.
    /// </summary>
    static Dictionary<Type, Delegate> _ToStringFromEnumMethods = new Dictionary<Type, Delegate>();

    /// <summary>
    /// Adds one to the value's integer and reduces it with SoldanexMath.Mod over size's integer
    /// before converting back, so size acts as the length of the cycle.
    /// </summary>
    public static T ToggleNext<T>(T value, T size) where T : System.Enum
    {
        var eType = typeof(T);
        var num = SoldanexMath.Mod(Convert.ToInt32(value) + 1, Convert.ToInt32(size));

        return (T)Enum.ToObject(eType, num);
    }
}
