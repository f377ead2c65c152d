/*
 * Holds Subject, the plain implementation of ISubject: it keeps the observers attached to it and
 * calls Update on each of them, with itself as the subject, whenever Notify runs.
 */
using System.Collections.Generic;

namespace CMN_Patterns.Observer
{
    /// <summary>
    /// A subject that keeps its attached observers in attach order; an observer attached twice
    /// receives each message twice until it is detached twice.
    /// </summary>
    public class Subject : ISubject
    {
        /// <summary>
        /// The attached observers; also the lock object for attach, detach and notify.
        /// </summary>
        private List<IObserver> m_listObserver = new List<IObserver>();

        /// <summary>
        /// Adds observer to those that receive this subject's messages.
        /// </summary>
        /// <param name="observer"></param>
        public void Attach(IObserver observer)
        {
            lock (m_listObserver)
            {
                m_listObserver.Add(observer);
            }
        }

        /// <summary>
        /// Removes the first attachment of observer; does nothing when it is not attached.
        /// </summary>
        /// <param name="observer"></param>
        public void Detach(IObserver observer)
        {
            lock (m_listObserver)
            {
                m_listObserver.Remove(observer);
            }
        }

        /// <summary>
        /// Sends nMsgNotify with no parameter to every attached observer.
        /// </summary>
        /// <param name="nMsgNotify"></param>
        public void Notify(int nMsgNotify)
        {
            Notify(nMsgNotify, null);
        }

        /// <summary>
        /// Sends nMsgNotify and parameter to every attached observer, through a snapshot of the
        /// list, so an observer may attach or detach while it is being called.
        /// </summary>
        /// <param name="nMsgNotify"></param>
        /// <param name="parameter"></param>
        public void Notify(int nMsgNotify, object parameter)
        {
            IObserver[] arrObserver;

            lock (m_listObserver)
            {
                arrObserver = m_listObserver.ToArray();
            }

            foreach (IObserver observer in arrObserver)
            {
                observer.Update(this, nMsgNotify, parameter);
            }
        }

        /// <summary>
        /// Id of this object.
        /// </summary>
        public uint ObjectID
        {
            get;
            set;
        }

        /// <summary>
        /// Id of the group this object belongs to.
        /// </summary>
        public uint GroupID
        {
            get;
            set;
        }

        /// <summary>
        /// Name of this object.
        /// </summary>
        public virtual string Name
        {
            get;
            set;
        }
    }
}
