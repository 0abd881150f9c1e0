/*
 * Resolves layer indices by name when the class is first used; an undefined name yields -1.
 */
using UnityEngine;

/// <summary>
/// Collision layer definitions.
/// </summary>
public static class LayDef
{
    public static int Collision = LayerMask.NameToLayer("Collision");
    public static int NoCollision = LayerMask.NameToLayer("NoCollision");
    public static int Shape = LayerMask.NameToLayer("Shape");
    public static int Ball = LayerMask.NameToLayer("Ball");
}
