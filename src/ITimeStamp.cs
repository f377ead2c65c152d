/*
 * Declares a type whose timestamp moves whenever its content changes.
 */
namespace CMN_Patterns.TimeStamp
{
    /// <summary>
    /// Exposes the timestamp that moves with this object's changes.
    /// </summary>
    public interface ITimeStamp
    {
        /// <summary>
        /// The live timestamp of this object.
        /// </summary>
        TimeStamp TimeStamp
        {
            get;
        }
    }
}
