/*
 * Declares the observer side of the observer pattern: a type that a Subject calls back with a
 * message id and an optional parameter whenever the subject notifies.
 */
namespace CMN_Patterns.Observer
{
    /// <summary>
    /// Receives the messages of every subject it is attached to.
    /// </summary>
    public interface IObserver
    {
        /// <summary>
        /// Called by subject for each message it sends; parameter is null when none was given.
        /// </summary>
        /// <param name="subject"></param>
        /// <param name="nMsgNotify"></param>
        /// <param name="parameter"></param>
        void Update(object subject, int nMsgNotify, object parameter);
    }
}
