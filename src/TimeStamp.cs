/*
 * Holds TimeStamp, a change counter: every Modify moves its Value strictly forward, so a caller
 * that kept an earlier Value can tell whether anything changed since.
 */
using System.Threading;

namespace CMN_Patterns.TimeStamp
{
    /// <summary>
    /// A stamp that moves forward on every Modify.
    /// </summary>
    public class TimeStamp
    {
        /// <summary>
        /// Current value of the stamp; 0 until the first Modify.
        /// </summary>
        private long m_nValue = 0;

        /// <summary>
        /// Current value of the stamp; greater after every Modify.
        /// </summary>
        public long Value
        {
            get
            {
                return Interlocked.Read(ref m_nValue);
            }
        }

        /// <summary>
        /// Marks a change by moving Value forward.
        /// </summary>
        public void Modify()
        {
            Interlocked.Increment(ref m_nValue);
        }
    }
}
