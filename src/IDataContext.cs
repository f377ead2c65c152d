/*
 * Declares the data context that a manager keeps in step with its items: every item it adds or
 * deletes is passed on here, so a store behind it can follow.
 */
namespace CMN_Data
{
    /// <summary>
    /// Receives each item that a manager adds or deletes.
    /// </summary>
    public interface IDataContext
    {
        /// <summary>
        /// Called after objData has been added to the manager.
        /// </summary>
        /// <param name="objData"></param>
        void Add(object objData);

        /// <summary>
        /// Called after objData has been removed from the manager.
        /// </summary>
        /// <param name="objData"></param>
        void Delete(object objData);
    }
}
