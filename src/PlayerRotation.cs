using UnityEngine;

/// <summary>
/// Only the member that the scripts here read; the rest of the game sets it.
/// </summary>
public class PlayerRotation : MonoBehaviour
{
    public bool isPause;
}
