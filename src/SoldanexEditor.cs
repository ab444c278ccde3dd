/*
 * Holds an editor hook, SetDirty, whose body does no work.
 */
using UnityEngine;

public static class SoldanexEditor
{
    public static void SetDirty(UnityEngine.Object target)
    {
    }
}
