using UnityEngine;

/// <summary>
/// Marks an enemy that attacks from a piece of ground; OnGround lists them.
/// </summary>
public class EnemyAttackOnScript : MonoBehaviour
{
}
