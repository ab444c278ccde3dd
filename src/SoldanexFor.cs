/*
 * Calls the LoopBreak callback until it returns true, logging "Inf loop" and stopping after ten
 * million calls.
 */
using UnityEngine;

public static class SoldanexFor
{
    public static void While1(LoopBreak func)
    {
        for (int i = 0; i < 10000000; i++)
        {
            if (func())
                break;
            if (i == 9999999)
                Debug.LogError("Inf loop");
        }
    }
}
