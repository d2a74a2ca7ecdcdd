// Stand-in for Unity's WaitForSeconds: a coroutine waits this much scaled game time.
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _Seconds;

        public WaitForSeconds(float seconds) { _Seconds = seconds; }
    }
}
