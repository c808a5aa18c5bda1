/*
 * Holds an inspector-filled array of EnemyAttackOnScript references, with no behaviour.
 */
using UnityEngine;

public class OnGround : MonoBehaviour
{

    public EnemyAttackOnScript[] eas;
}
