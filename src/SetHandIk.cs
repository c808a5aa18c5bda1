/*
 * Pins the character's right hand to rightHandObj during each animator IK pass. With ikActive set,
 * the hand's position and rotation goals get full weight at that transform; otherwise both weights
 * go to zero and plain animation drives the hand.
 */
using UnityEngine;

public class SetHandIk : MonoBehaviour
{
    protected Animator animator;
    public bool ikActive = false;

    public Transform rightHandObj = null;
    public Transform leftHandObj = null;
    public Transform lookObj = null;
    
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void OnAnimatorIK()
    {
        // Does nothing when Start found no Animator.
        if (animator)
        {
            if (ikActive)
            {
                if (rightHandObj != null)
                {
                    animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
                    animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
                    animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandObj.position);
                    animator.SetIKRotation(AvatarIKGoal.RightHand, rightHandObj.rotation);
                }
                 
 
            }
            else
            {
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
            }
        }
    }
}
