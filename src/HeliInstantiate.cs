using UnityEngine;

/// <summary>
/// Only the member that the scripts here read; the rest of the game sets it.
/// </summary>
public class HeliInstantiate : MonoBehaviour
{
    public static bool isRotateTowardsPlayer;
}
