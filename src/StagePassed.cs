using UnityEngine;

/// <summary>
/// Marks a stage's gate: the player passing through it counts a stage.
/// </summary>
public class StagePassed : MonoBehaviour
{
}
