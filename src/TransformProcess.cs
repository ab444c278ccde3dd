/*
 * Delegate type for a callback that acts on a single Transform.
 */
using UnityEngine;

public delegate void TransformProcess(Transform tran);
