/*
 * Produces a single bob offset. DoBobCycle, run as a coroutine, ramps Offset from 0 up to
 * BobAmount over BobDuration, back down over the same time, and then leaves it at 0, while callers
 * read Offset.
 */
using UnityEngine;
using System.Collections;

namespace UGUIMiniMap
{
    [System.Serializable]
    public class bl_LerpControlledBob
    {

        public float BobDuration;
        public float BobAmount;

        private float m_Offset = 0f;

        public bl_LerpControlledBob()
        {
        }
        public float Offset()
        {
            return m_Offset;
        }
        public IEnumerator DoBobCycle()
        {

            float t = 0f;
            // Time advances by deltaTime while each step waits for a fixed update; with a
            // BobDuration of zero or less both loops are skipped and Offset stays 0.
            while (t < BobDuration)
            {
                m_Offset = Mathf.Lerp(0f, BobAmount, t / BobDuration);
                t += Time.deltaTime;
                yield return new WaitForFixedUpdate();
            }
            t = 0f;
            while (t < BobDuration)
            {
                m_Offset = Mathf.Lerp(BobAmount, 0f, t / BobDuration);
                t += Time.deltaTime;
                yield return new WaitForFixedUpdate();
            }
            m_Offset = 0f;
        }
    }
}
