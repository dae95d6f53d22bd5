// Stand-in for the engine's Animator: nothing animates; Play records the state asked for.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>The state the last Play asked for.</summary>
        public string currentState;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            currentState = stateName;
        }
    }
}
