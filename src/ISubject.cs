/*
 * Declares the subject side of the observer pattern: a type that observers attach to and detach
 * from, and that carries the object and group ids by which a manager looks it up.
 */
namespace CMN_Patterns.Observer
{
    /// <summary>
    /// An object that tells its attached observers about its changes.
    /// </summary>
    public interface ISubject
    {
        /// <summary>
        /// Adds observer to those that receive this subject's messages.
        /// </summary>
        /// <param name="observer"></param>
        void Attach(IObserver observer);

        /// <summary>
        /// Removes observer, which then no longer receives this subject's messages.
        /// </summary>
        /// <param name="observer"></param>
        void Detach(IObserver observer);

        /// <summary>
        /// Id of this object.
        /// </summary>
        uint ObjectID
        {
            get;
        }

        /// <summary>
        /// Id of the group this object belongs to.
        /// </summary>
        uint GroupID
        {
            get;
            set;
        }
    }
}
