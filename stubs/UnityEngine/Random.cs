// Stand-in for the Unity engine: a seeded xorshift128 generator whose whole state can be read and put back.
using System;

namespace UnityEngine
{
    public static class Random
    {
        public struct State
        {
            internal uint s0, s1, s2, s3;
        }

        static State s_State = Seeded(Environment.TickCount);

        public static State state
        {
            get { return s_State; }
            set { s_State = value; }
        }

        public static void InitState(int seed) { s_State = Seeded(seed); }

        /// <summary>An int from min up to max, max excluded; min when the range is empty.</summary>
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return min + (int)(Next() % (uint)(max - min));
        }

        static State Seeded(int seed)
        {
            var st = new State();
            st.s0 = (uint)seed * 1812433253u + 1;
            st.s1 = st.s0 * 1812433253u + 1;
            st.s2 = st.s1 * 1812433253u + 1;
            st.s3 = st.s2 * 1812433253u + 1;
            return st;
        }

        static uint Next()
        {
            uint t = s_State.s0 ^ (s_State.s0 << 11);
            s_State.s0 = s_State.s1;
            s_State.s1 = s_State.s2;
            s_State.s2 = s_State.s3;
            s_State.s3 = s_State.s3 ^ (s_State.s3 >> 19) ^ t ^ (t >> 8);
            return s_State.s3;
        }
    }
}
