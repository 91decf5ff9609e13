// Stand-in for UnityEngine.Animator and AnimatorStateInfo (Unity engine): stores parameters and the state last played (starting in "Idle"); no animation.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// SetTrigger does nothing, Play ignores its layer and normalized time,
    /// GetCurrentAnimatorStateInfo ignores its layer, and stored parameters drive no transitions,
    /// unlike Unity's controller-driven Animator.
    /// </summary>
    public class Animator : Behaviour
    {
        [SerializeField] private RuntimeAnimatorController m_Controller;
        [SerializeField] private float m_Speed = 1f;
        [SerializeField] private string m_State = "Idle";
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => m_Controller;
            set => m_Controller = value;
        }

        public float speed
        {
            get => m_Speed;
            set => m_Speed = value;
        }

        public void SetBool(string name, bool value) { bools[name] = value; }

        public void SetInteger(string name, int value) { ints[name] = value; }

        public void SetTrigger(string name)
        {
        }

        public void Play(string stateName, int layer, float normalizedTime) { m_State = stateName; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(m_State);
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;

        internal AnimatorStateInfo(string state) { this.state = state; }

        // The state name alone or with its layer ("Base Layer.Idle").
        public bool IsName(string name) => name == state || name == "Base Layer." + state;
    }
}
