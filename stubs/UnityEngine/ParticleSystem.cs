// Stand-in for Unity's ParticleSystem: holds its emission rate; emits and draws nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private MinMaxCurve _RateOverTime = 10f;

        public EmissionModule emission { get { return new EmissionModule(this); } }

        public void Simulate(float t) { }

        public void Stop() { }

        // A view onto its system, as in Unity: setting through a copy changes the system.
        public struct EmissionModule
        {
            private readonly ParticleSystem _System;

            internal EmissionModule(ParticleSystem system) { _System = system; }

            public MinMaxCurve rateOverTime
            {
                get { return _System._RateOverTime; }
                set { _System._RateOverTime = value; }
            }
        }

        public struct MinMaxCurve
        {
            public float constant;

            public MinMaxCurve(float constant) { this.constant = constant; }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }
    }
}
