/*
 * Drives the Animator's hand and foot IK goals toward target transforms, taking the targets from a
 * HumanIKTargets on this object or a parent when one exists. GetRefs runs in both Awake and Start
 * to find the Animator, and turns the component off when there is none. On each IK pass,
 * OnAnimatorIK sets both hands, then both feet.
 */
using UnityEngine;

public class HumanIK : MonoBehaviour
{
    Animator animator;
    public Transform[] handPoints, footPoints;
    public float handsReach = 0.85f, footsReach = 0.85f;

    private void Awake()
    {
        GetRefs();
    }

    private void Start()
    {
        // Running again in Start can pick up a HumanIKTargets that a parent gains only after this
        // Awake.
        GetRefs();
    }

    void GetRefs()
    {
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }
        if (animator == null)
        {
            enabled = false;
        }

        // GetComponentInParent also searches this object itself, and a found set replaces the
        // inspector arrays.
        HumanIKTargets humanIKTargets = GetComponentInParent<HumanIKTargets>();
        if (humanIKTargets != null)
        {
            handPoints = humanIKTargets.handPoints;
            footPoints = humanIKTargets.footPoints;
        }
    }

    void OnAnimatorIK(int layerIndex)
    {
        SetHands();
        SetFoots();
    }

    void SetHands()
    {
        if (handPoints.Length == 0)
        {
            return;
        }

        // A weight of 0.85 blends the hand's position and rotation 85% of the way from the
        // animated pose to the target; index 0 is the left hand and 1 the right.
        animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, handsReach);
        animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, handsReach);
        animator.SetIKPosition(AvatarIKGoal.LeftHand, handPoints[0].position);
        animator.SetIKRotation(AvatarIKGoal.LeftHand, handPoints[0].rotation);

        animator.SetIKPositionWeight(AvatarIKGoal.RightHand, handsReach);
        animator.SetIKRotationWeight(AvatarIKGoal.RightHand, handsReach);
        animator.SetIKPosition(AvatarIKGoal.RightHand, handPoints[1].position);
        animator.SetIKRotation(AvatarIKGoal.RightHand, handPoints[1].rotation);
    }

    void SetFoots()
    {
        if (footPoints.Length == 0)
        {
            return;
        }

        animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, footsReach);
        animator.SetIKRotationWeight(AvatarIKGoal.LeftFoot, footsReach);
        animator.SetIKPosition(AvatarIKGoal.LeftFoot, footPoints[0].position);
        animator.SetIKRotation(AvatarIKGoal.LeftFoot, footPoints[0].rotation);

        animator.SetIKPositionWeight(AvatarIKGoal.RightFoot, footsReach);
        animator.SetIKRotationWeight(AvatarIKGoal.RightFoot, footsReach);
        animator.SetIKPosition(AvatarIKGoal.RightFoot, footPoints[1].position);
        animator.SetIKRotation(AvatarIKGoal.RightFoot, footPoints[1].rotation);
    }
}
