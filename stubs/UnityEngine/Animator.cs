// Stand-in for the engine's Animator: nothing animates.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { }
    }
}
