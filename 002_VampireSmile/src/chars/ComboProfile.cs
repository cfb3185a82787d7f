using System;

namespace IxdaRo.chars
{
    /// <summary>
    /// Remembers a fighter's last moves, so that blockers learn to block one who repeats the same move.
    /// </summary>
    public class ComboProfile
    {
        const float MEMORY = 3f;            // seconds a move is remembered
        const float MAX_STALENESS = 0.5f;   // block chance against a fighter who only repeats one move

        CharScript.GotoKey[] move = new CharScript.GotoKey[8];
        float[] age = new float[8];
        int last = -1;

        public ComboProfile()
        {
            for (int i = 0; i < age.Length; i++)
            {
                age[i] = MEMORY;
            }
        }

        public void DoKey(CharScript.GotoKey key)
        {
            last = (last + 1) % move.Length;
            move[last] = key;
            age[last] = 0f;
        }

        public void Update()
        {
            for (int i = 0; i < age.Length; i++)
            {
                if (age[i] < MEMORY)
                {
                    age[i] += FMan.frameTime;
                }
            }
        }

        /// <summary>
        /// How stale the fighter's moves are: 0 when the last move is fresh, up to MAX_STALENESS when
        /// every remembered move is the same as the last one.
        /// </summary>
        public float GetStaleness()
        {
            if (last < 0 || age[last] >= MEMORY)
            {
                return 0f;
            }

            int same = 0;
            for (int i = 0; i < move.Length; i++)
            {
                if (i != last && age[i] < MEMORY && move[i] == move[last])
                {
                    same++;
                }
            }
            return MAX_STALENESS * same / (move.Length - 1);
        }
    }
}
