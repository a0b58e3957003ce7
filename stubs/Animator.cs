// Plain stand-in of the engine's Animator: not the engine. It keeps its parameters, the state last
// played and the IK goals; every state lasts one second.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, float> m_Parameters = new Dictionary<string, float>();
        readonly Dictionary<AvatarIKGoal, Vector3> m_IKGoals = new Dictionary<AvatarIKGoal, Vector3>();

        public bool applyRootMotion;
        /// <summary>
        /// Stand-in only: the state last played or triggered.
        /// </summary>
        public string currentState { get; private set; }

        public void Play(string stateName) { currentState = stateName; }
        public void SetTrigger(string name) { currentState = name; }
        public void SetBool(string name, bool value) { m_Parameters[name] = value ? 1 : 0; }
        public bool GetBool(string name) { return Get(name) != 0; }
        public void SetInteger(string name, int value) { m_Parameters[name] = value; }
        public int GetInteger(string name) { return (int)Get(name); }
        public void SetFloat(string name, float value) { m_Parameters[name] = value; }

        float Get(string name)
        {
            return m_Parameters.TryGetValue(name, out float value) ? value : 0;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(1f);
        }

        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { m_IKGoals[goal] = goalPosition; }
        public Vector3 GetIKPosition(AvatarIKGoal goal) { return m_IKGoals.TryGetValue(goal, out Vector3 p) ? p : transform.position; }
    }
}
