using Managers;
using UnityEngine;

/// <summary>
/// Hand IK: the hands reach for their targets, a pair taken from the lists with SetPair; while
/// isSelfie the right hand holds the phone up to the player camera.
/// </summary>
public class UseIK : MonoBehaviour
{
    public Transform[] m_LeftHandTargets;
    public Transform[] m_RightHandTargets;
    public Transform m_LeftHPosition;
    public Transform m_RightHPosition;
    [HideInInspector]
    public bool isSelfie = false;

    public void SetPair(int pair)
    {
        m_LeftHPosition = m_LeftHandTargets[pair];
        m_RightHPosition = m_RightHandTargets[pair];
    }

    void OnAnimatorIK(int layerIndex)
    {
        Animator animator = GetComponent<Animator>();
        if (m_LeftHPosition != null)
        {
            animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1f);
            animator.SetIKPosition(AvatarIKGoal.LeftHand, m_LeftHPosition.position);
        }
        if (isSelfie)
        {
            animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1f);
            animator.SetIKPosition(AvatarIKGoal.RightHand, LevelManager.instance.m_PlayerCamera.transform.position);
        }
        else if (m_RightHPosition != null)
        {
            animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1f);
            animator.SetIKPosition(AvatarIKGoal.RightHand, m_RightHPosition.position);
        }
    }
}
