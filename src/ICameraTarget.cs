/*
 * Lets an implementing object give a Vector3 position to focus on.
 */
using UnityEngine;

public interface ICameraTarget
{
    Vector3 GetFocusPosition();
}
