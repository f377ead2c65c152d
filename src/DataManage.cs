/*
 * Keeps an ordered list of items of type T behind one lock object and acts as a subject that tells
 * its own observers about additions, deletions, clear-all and current-item changes. Every add or
 * delete path follows the same order inside the lock: change the list, attach or detach this
 * manager as an observer of the item when the item is an ISubject, call Modify on the timestamp,
 * forward the change to the data context if one is present, and set DataChanged. The notifying
 * variants then release the lock, expose the affected item through EditObject while Notify runs,
 * and reset it to default(T) afterwards. The WithoutNotify, List and Clear variants do the same
 * bookkeeping but send no message.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.IO;
using log4net;

using CMN_Patterns.Observer;
using CMN_Patterns.TimeStamp;
using CMN_Data;

namespace CMN_DataManage
{
    /// <summary>
    /// Abstract because a derived class must supply the four message ids; each id is the value
    /// observers receive from Notify for the matching event.
    /// </summary>
    public abstract class DataManage<T> : Subject, IDataManage<T>
    {
        /// <summary>
        /// Protected, so only derived types create instances; the list, timestamp and lock object
        /// are created by field initialisers before this body runs.
        /// </summary>
        protected DataManage()
        {
        }

        #region 介面實作        

        /// <summary>
        /// 資料新增會送出的訊息，繼承此類別後可自行定義
        /// </summary>
        public abstract int MsgDataAdd
        {
            // Id passed to Notify by Add(T) after the item is stored; Add(T, int) sends the
            // caller's id instead.
            get;
        }

        /// <summary>
        /// 資料刪除會送出的訊息，繼承此類別後可自行定義
        /// </summary>
        public abstract int MsgDataDelete
        {
            // Id sent only by Delete; DeleteWithoutNotify, DeleteList and Clear send nothing.
            get;
        }

        /// <summary>
        /// 當設定目前物件會送出的訊息，繼承此類別後可自行定義
        /// </summary>
        public abstract int MsgCurrentChange
        {
            // Id sent by the Current setter and SetCurrentWithParameter; Add, Delete, AddList,
            // DeleteList and Clear change m_Current directly and do not send it.
            get;
        }

        /// <summary>
        /// 當刪除全部物件而送出的訊息
        /// </summary>
        public abstract int MsgDataDeleteAll 
        {
            // Id sent once by DeleteAll, after every item has been removed and the lock released.
            get;
        }


        /// <summary>
        /// 目前的物件
        /// </summary>
        public T Current 
        {
            get 
            {
                return m_Current;
            }
            // Assigns without taking the lock and always notifies, even when the new value equals
            // the old one.
            set 
            {
                m_Current = value;

                Notify(this.MsgCurrentChange);
            }
        }

        /// <summary>
        /// 目前物件
        /// </summary>
        /// <param name="currentObject"></param>
        /// <param name="parameter"></param>
        public void SetCurrentWithParameter(T currentObject, object parameter)
        {
            // Works like the Current setter but forwards parameter with the message, so observers
            // get extra context with the change.
            m_Current = currentObject;

            Notify(MsgCurrentChange, parameter);
        }

        /// <summary>
        /// 目前物件, 但不送出Notify訊息
        /// </summary>
        /// <param name="currentObject"></param>
        public void SetCurrentNoNotifyMessage(T currentObject)
        {
            m_Current = currentObject;
        }

        /// <summary>
        /// 目前正在編輯的物件
        /// </summary>
        public T EditObject
        {
            get
            {
                return m_editObject;
            }
            // Plain field write with no message; Add and Delete overwrite this value around their
            // own Notify calls and set it back to default(T) afterwards.
            set
            {
                m_editObject = value;
            }
        }

        /// <summary>
        /// 資料(object)的list
        /// </summary>
        private List<T> DataList
        {
            get
            {
                return m_DataList;
            }
            set
            {
                m_DataList = value;
            }
        }

        /// <summary>
        /// 新增物件中
        /// </summary>
        /// <param name="objData"></param>
        public virtual void Add(T objData)
        {
            // 加參考
            lock (m_ObjSync)
            {
                // Duplicates are allowed: adding the same item twice stores it twice and calls
                // Attach on it again.
                DataList.Add(objData);
                ISubject subjData = objData as ISubject;

                // Subscribing to the item routes its own notifications to Update; items that are
                // not ISubject are stored but never observed.
                if (null != subjData)
                {
                    subjData.Attach(this);
                }

                /// 更新TimeStamp
                m_TimeStamp.Modify();

                // The data context is updated while still inside the lock, so callers that lock
                // ObjSync see the list and the context change together.
                if (null != m_IDataContext)
                {
                    m_IDataContext.Add(objData);
                }

                // The new item becomes current without sending MsgCurrentChange; only MsgDataAdd
                // goes out.
                m_Current = objData;
                DataChanged = true;
            }			

            // Notify runs after the lock is released; while it runs EditObject holds the added
            // item so observers can read which one it was, and it is reset to default(T) right
            // after.
            this.EditObject = objData;
            
            Notify(this.MsgDataAdd);

            this.EditObject = default(T);
        }

        /// <summary>
        /// 新增物件中
        /// </summary>
        /// <param name="objData"></param>
        /// <param name="nMsgNotify"></param>
        public virtual void Add(T objData, int nMsgNotify)
        {
            // 加參考
            lock (m_ObjSync)
            {
                DataList.Add(objData);
                ISubject subjData = objData as ISubject;

                if (null != subjData)
                {
                    subjData.Attach(this);
                }

                /// 更新TimeStamp
                this.m_TimeStamp.Modify();

                if (null != m_IDataContext)
                {
                    m_IDataContext.Add(objData);
                }

                m_Current = objData;
                this.DataChanged = true;
            }

            this.EditObject = objData;
            // Same steps as Add(T), except observers receive nMsgNotify instead of MsgDataAdd.
            Notify(nMsgNotify);

            this.EditObject = default(T);
        }

        /// <summary>
        /// 刪除物件
        /// </summary>
        /// <param name="objData"></param>
        public virtual void Delete(T objData)
        {
            lock (m_ObjSync)
            {
                // List.Remove drops only the first equal element and does nothing when none
                // exists; detach, Modify, the data-context delete and DataChanged still run either
                // way.
                DataList.Remove(objData);

                ISubject subjData = objData as ISubject;

                if (null != subjData)
                {
                    subjData.Detach(this);
                }

                this.m_TimeStamp.Modify();

                if (null != m_IDataContext)
                {
                    m_IDataContext.Delete(objData);
                }

                this.DataChanged = true;

                // Current is cleared only when it equals the removed item; otherwise it is kept.
                if (objData.Equals(m_Current))
                {
                    m_Current = default(T);
                }
            }
            
            // EditObject holds the deleted item during Notify so observers can still reach it
            // after it has left the list.
            this.EditObject = objData;

            Notify(MsgDataDelete);

            this.EditObject = default(T);
        }

        public virtual void DeleteAll()
        {
            lock (m_ObjSync)
            {
                // Walks from the end so RemoveAt never shifts an index still to be visited; with
                // three items it removes index 2, then 1, then 0.
                for (int i = (DataList.Count - 1); i >= 0; i--)
                {
                    object obTemp = DataList[i];
                    DataList.RemoveAt(i);

                    ISubject obsTemp = obTemp as ISubject;

                    if (null != obsTemp)
                    {
                        obsTemp.Detach(this);
                    }
                                        
                    if (null != m_IDataContext)
                    {
                        m_IDataContext.Delete(obTemp);
                    }
                }

                this.DataChanged = true;
                // Current is cleared directly, so no MsgCurrentChange is sent; observers learn of
                // it only through MsgDataDeleteAll.
                m_Current = default(T);

                this.m_TimeStamp.Modify();
            }

            Notify(this.MsgDataDeleteAll);
        }

        /// <summary>
        /// 有無該筆資料
        /// </summary>
        /// <param name="objData"></param>
        /// <returns></returns>
        public bool IsExist(T objData)
        {
            lock (m_ObjSync)
            {
                // Linear scan in list order using each stored element's Equals, returning true at
                // the first match; the lock is released on return.
                for (int i = 0; i < DataList.Count; i++)
                {
                    if (DataList[i].Equals(objData))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        
        /// <summary>
        /// 該筆資料物件
        /// </summary>
        /// <param name="objUID"></param>
        /// <returns></returns>
        public virtual T Find(string objUID)
        {
            // The base always returns default(T); a derived class must override this for lookup by
            // string to find anything.
            return default(T);
        }

        /// <summary>
        /// 依uint找到該筆資料物件
        /// </summary>
        /// <param name="objectID"></param>
        /// <returns></returns>
        public virtual T FindByObjectID(uint objectID)
        {
            lock (m_ObjSync)
            {
                int nMax = DataList.Count;
                T dataTemp;
                ISubject subjTemp;

                for (int i = 0; i < nMax; i++)
                {
                    dataTemp = DataList[i];
                    subjTemp = dataTemp as ISubject;

                    // Items that are not ISubject are skipped, and the first match in list order
                    // wins: with two items sharing ObjectID 7, the earlier one is returned.
                    if (null != subjTemp)
                    {
                        if (subjTemp.ObjectID == objectID)
                        {
                            return dataTemp;
                        }
                    }
                }
            }

            return default(T);
        }

        /// <summary>
        /// 依GroupID找到該筆資料物件, 多筆
        /// </summary>
        /// <param name="groupID"></param>
        /// <returns></returns>
        public virtual List<T> FindByGroupID(uint groupID)
        {
            // A new list is built on every call, empty when nothing matches, keeping the order the
            // items have in the manager.
            List<T> listGroupID = new List<T>();

            lock (this.m_ObjSync)
            {
                int nMax = this.DataList.Count;
                T dataTemp;
                ISubject subjTemp;

                for (int i = 0; i < nMax; i++)
                {
                    dataTemp = this.DataList[i];
                    subjTemp = dataTemp as ISubject;

                    if (null != subjTemp)
                    {
                        if (subjTemp.GroupID == groupID)
                        {
                            listGroupID.Add(dataTemp);
                        }
                    }
                }
            }

            return listGroupID;
        }

        /// <summary>
        /// 備用, 不需要可不實作
        /// </summary>
        /// <param name="subject"></param>
        /// <param name="nMsgNotify"></param>
        /// <param name="parameter"></param>
        public virtual void Update(object subject, int nMsgNotify, object parameter)
        {
        }

        static private ILog m_log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 資料(object)的list
        /// </summary>
        private List<T> m_DataList = new List<T>();

        /// <summary>
        /// 此物件的TimeStamp(實作IObserver的TimeStamp, 複寫IObserver的這個property)
        /// timestamp value
        /// </summary>
        private TimeStamp m_TimeStamp = new TimeStamp();

        /// <summary>
        /// 此物件的TimeStamp(實作IObserver的TimeStamp, 複寫IObserver的這個property)
        /// </summary>
        public TimeStamp TimeStamp
        {
            // Returns the live instance; every add, delete, Move, AddList, DeleteList, Clear and
            // DeleteAll calls Modify on it.
            get
            {
                return m_TimeStamp;
            }
        }

        /// <summary>
        /// 目前物件
        /// </summary>
        protected T m_Current = default(T);

        /// <summary>
        /// 讀取檔案時, 此物件要做的動作
        /// </summary>
        /// <param name="formatter"></param>
        /// <param name="stream"></param>
        /// <returns></returns>
        public virtual void Deserialize(IFormatter formatter, Stream stream)
        {
        }

        /// <summary>
        /// 存檔檔案時, 此物件要做的動作
        /// </summary>
        /// <param name="formatter"></param>
        /// <param name="stream"></param>
        /// <returns></returns>
        public virtual void Serialize(IFormatter formatter, Stream stream)
        {
        }

        /// <summary>
        /// Every add and delete path here sets this to true; nothing in this class sets it back to
        /// false.
        /// </summary>
        private bool m_bDataChange = false;
        public virtual bool DataChanged
        {
            get
            {
                return m_bDataChange;
            }
            set
            {
                m_bDataChange = value;
            }
        }

        /// <summary>
        /// Overrides Name from Subject with a plain auto-property.
        /// </summary>
        public override string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Holds any value a caller chooses; nothing in this class reads it.
        /// </summary>
        public object Tag
        {
            get;
            set;
        }

        /// <summary>
        /// 將DataList複製出來, 若要對此做Copy以避免confection, 不隨便開放此功能
        /// </summary>
        /// <returns></returns>
        public virtual List<T> CopyDataList()
        {
            List<T> listCopy = null;

            lock (this.m_ObjSync)
            {
                // Shallow snapshot taken under the lock: callers can iterate it without locking,
                // but the items themselves are shared with the manager.
                listCopy = new List<T>(this.DataList);
            }

            return listCopy;
        }

        /// <summary>
        /// 目前正在編輯的物件
        /// </summary>
        private T m_editObject = default(T);

        /// <param name="listAdd"></param>
        public virtual void AddList(List<T> listAdd)
        {
            lock (this.m_ObjSync)
            {
                // All items are added, attached and forwarded inside one lock, so callers that
                // lock ObjSync see none or all of listAdd; no message is sent.
                foreach (T dataTemp in listAdd)
                {
                    this.m_DataList.Add(dataTemp);

                    ISubject obsData = dataTemp as ISubject;

                    if (null != obsData)
                    {
                        obsData.Attach(this);
                    }

                    if (null != m_IDataContext)
                    {
                        m_IDataContext.Add(dataTemp);
                    }
                }
                                
                this.DataChanged = true;

                // Current becomes the last element of listAdd, so adding [X, Y] leaves Y current.
                // With an empty list Current is kept, yet DataChanged and the timestamp still
                // change.
                if (listAdd.Count > 0)
                {
                    this.m_Current = listAdd[listAdd.Count - 1];
                }

                this.m_TimeStamp.Modify();
            }
        }

        /// <param name="listDelete"></param>
        public virtual void DeleteList(List<T> listDelete)
        {
            lock (this.m_ObjSync)
            {
                foreach (T dataTemp in listDelete)
                {
                    // Remove drops only the first equal element, so an item stored twice and
                    // listed once stays stored once.
                    this.m_DataList.Remove(dataTemp);

                    ISubject obsData = dataTemp as ISubject;

                    if (null != obsData)
                    {
                        obsData.Detach(this);
                    }

                    /// 更新TimeStamp
                    this.m_TimeStamp.Modify();

                    if (null != m_IDataContext)
                    {
                        m_IDataContext.Delete(dataTemp);
                    }
                }

                this.DataChanged = true;

                // Current is cleared only when no equal element remains; with C stored twice and
                // listed once in listDelete, one copy stays and C remains current.
                if (false == this.m_DataList.Contains(this.m_Current))
                {
                    m_Current = default(T);
                }

                // Modify has already run once per item inside the loop and runs once more here,
                // even when listDelete is empty.
                this.m_TimeStamp.Modify();
            }
        }
        
        /// <summary>
        /// 非配的物件--用於lock(obj)
        /// </summary>
        protected object m_ObjSync = new object();
        
        /// <summary>
        /// 非配的物件--用於lock(obj)
        /// </summary>
        public object ObjSync
        {
            // Exposes the same lock the methods use, so a caller can hold it across several calls,
            // such as DataCount followed by GetDatabyIndex; Monitor locks are reentrant, so calls
            // made by the holding thread do not block.
            get
            {
                return m_ObjSync;
            }
        }

        /// <param name="dataManageRef"></param>
        public virtual void Copy(IDataManage<T> dataManageRef)
        {
            lock (m_ObjSync)
            {
                // Replaces the list with a snapshot from dataManageRef and takes its Current, but
                // does not attach to or detach from items, touch the data context, the timestamp
                // or DataChanged, or send a message; AttachManage can subscribe to the copied
                // items afterwards.
                this.DataList.Clear();
                this.DataList.AddRange(dataManageRef.CopyDataList());
                
                m_Current = dataManageRef.Current;

                m_editObject = default(T);
            }
        }

        /// <summary>
        /// Calls Attach on every ISubject item; nothing here checks whether the manager is already
        /// attached.
        /// </summary>
        public void AttachManage()
        {
            lock (this.m_ObjSync)
            {
                int nMax = DataList.Count;
                T dataTemp;
                ISubject subjTemp;

                for (int i = 0; i < nMax; i++)
                {
                    dataTemp = DataList[i];
                    subjTemp = dataTemp as ISubject;

                    if (null != subjTemp)
                    {
                        subjTemp.Attach(this);
                    }
                }
            }
        }

        /// <summary>
        /// Counterpart of AttachManage: detaches from every ISubject item but leaves all items in
        /// the list.
        /// </summary>
        public void DetachManage()
        {
            lock (this.m_ObjSync)
            {
                int nMax = DataList.Count;
                T dataTemp;
                ISubject subjTemp;

                for (int i = 0; i < nMax; i++)
                {
                    dataTemp = DataList[i];
                    subjTemp = dataTemp as ISubject;

                    if (null != subjTemp)
                    {
                        subjTemp.Detach(this);
                    }
                }
            }
        }

        /// <summary>
        /// 設定GroupID
        /// </summary>
        /// <param name="groupID"></param>
        public void SetGroupID(uint groupID)
        {
            // Overwrites GroupID on every ISubject item, so FindByGroupID(groupID) then returns
            // all of them; the timestamp and DataChanged are not changed.
            lock (this.m_ObjSync)
            {
                int nMax = DataList.Count;
                T dataTemp;
                ISubject subjTemp;

                for (int i = 0; i < nMax; i++)
                {
                    dataTemp = DataList[i];
                    subjTemp = dataTemp as ISubject;

                    if (null != subjTemp)
                    {
                        subjTemp.GroupID = groupID;
                    }
                }
            }
        }

        /// <summary>
        /// 將IOData移到特定位置
        /// </summary>
        /// <param name="item"></param>
        /// <param name="pos"></param>
        public void Move(T item, int pos)
        {
            lock (m_ObjSync)
            {
                int nIndex = this.m_DataList.IndexOf(item);

                // Returning early skips the timestamp change when the item is already at pos.
                if (nIndex == pos)
                {
                    return;
                }

                // pos counts positions after the removal: moving A in [A, B, C] to 2 removes A,
                // giving [B, C], then inserts at 2, giving [B, C, A]. For a stored item pos must
                // be 0..Count-1, or Insert throws ArgumentOutOfRangeException.
                this.m_DataList.Remove(item);
                this.m_DataList.Insert(pos, item);
                this.m_TimeStamp.Modify();
            }
        }

        /// <summary>
        /// 新增物件中, 不送訊息
        /// </summary>
        /// <param name="objData"></param>
        public virtual void AddWithoutNotify(T objData)
        {
            // Unlike Add, Current and EditObject stay unchanged and no message is sent.
            lock (m_ObjSync)
            {
                DataList.Add(objData);
                ISubject subjData = objData as ISubject;

                if (null != subjData)
                {
                    subjData.Attach(this);
                }

                /// 更新TimeStamp
                m_TimeStamp.Modify();

                if (null != this.m_IDataContext)
                {
                    this.m_IDataContext.Add(objData);
                }

                this.DataChanged = true;
            }
        }

        /// <summary>
        /// 刪除物件, 不送訊息
        /// </summary>
        /// <param name="objData"></param>
        public virtual void DeleteWithoutNotify(T objData)
        {
            // Unlike Delete, Current is left as it is even when it is the removed item.
            lock (this.m_ObjSync)
            {
                this.DataList.Remove(objData);

                ISubject subjData = objData as ISubject;

                if (null != subjData)
                {
                    subjData.Detach(this);
                }

                this.m_TimeStamp.Modify();

                if (null != m_IDataContext)
                {
                    m_IDataContext.Delete(objData);
                }

                this.DataChanged = true;
            }
        }
        
        /// <summary>
        /// 開始存取物件個數
        /// </summary>
        public int DataCount
        {
            get
            {
                int nCount = 0;

                // The count is read under the lock but can change as soon as it is returned; hold
                // ObjSync to pair it with index-based reads.
                lock (this.m_ObjSync)
                {
                    nCount = this.m_DataList.Count;
                }

                return nCount;
            }
        }
        
        /// <summary>
        /// 搜尋物件是否存在
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Contains(T item)
        {
            bool bRet = false;

            lock (this.m_ObjSync)
            {
                bRet = this.m_DataList.Contains(item);
            }

            return bRet;
        }
        
        /// <summary>
        /// 全部刪除
        /// </summary>
        public virtual void Clear()
        {
            lock (this.m_ObjSync)
            {
                // Same backward removal as DeleteAll, but no MsgDataDeleteAll is sent.
                for (int i = (this.m_DataList.Count - 1); i >= 0; i--)
                {
                    object obTemp = this.m_DataList[i];
                    this.m_DataList.RemoveAt(i);

                    ISubject obsTemp = obTemp as ISubject;

                    if (null != obsTemp)
                    {
                        obsTemp.Detach(this);
                    }

                    if (null != this.m_IDataContext)
                    {
                        m_IDataContext.Delete(obTemp);
                    }
                }

                this.DataChanged = true;
                this.m_Current = default(T);

                /// 更新TimeStamp
                this.m_TimeStamp.Modify();
            }
        }

        /// <summary>
        /// 以index取得特定資料
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual T GetDatabyIndex(int index)
        {
            T retData;

            lock (this.m_ObjSync)
            {
                // The List indexer throws ArgumentOutOfRangeException for an index outside
                // 0..Count-1.
                retData = this.DataList[index];
            }

            return retData;
        }

        /// <summary>
        /// 以 value取得 index值
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public virtual int IndexOf(T item)
        {
            int nIndex;

            lock (this.m_ObjSync)
            {
                // Returns -1 when no element equals item.
                nIndex = this.m_DataList.IndexOf(item);
            }

            return nIndex;
        }

        /// <summary>
        /// 搜尋物件
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        public virtual T Find(Predicate<T> match)
        {
            T retData;

            lock (this.m_ObjSync)
            {
                // Returns default(T) when nothing matches; match runs while the lock is held, so
                // other threads that lock ObjSync wait until it finishes.
                retData = this.m_DataList.Find(match);
            }

            return retData;
        }

        /// <summary>
        /// 搜尋物件, 全部找出
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        public virtual List<T> FindAll(Predicate<T> match)
        {
            List<T> retValue;

            lock (this.m_ObjSync)
            {
                // Returns a new list, empty when nothing matches.
                retValue = this.m_DataList.FindAll(match);
            }

            return retValue;
        }

        /// <summary>
        /// 插入物件, 不送訊息
        /// </summary>
        /// <param name="objData"></param>
        public virtual void InsertWithoutNotify(int index, T objData)
        {
            // 加參考
            lock (m_ObjSync)
            {
                // index may be 0..Count; Current and EditObject are not changed and no message is
                // sent.
                DataList.Insert(index, objData);
                ISubject subjData = objData as ISubject;

                if (null != subjData)
                {
                    subjData.Attach(this);
                }

                /// 更新TimeStamp
                m_TimeStamp.Modify();

                if (null != m_IDataContext)
                {
                    m_IDataContext.Add(objData);
                }

                this.DataChanged = true;
            }
        }

        /// <summary>
        /// 搜尋物件
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        public virtual int FindIndex(Predicate<T> match)
        {
            int retValue;

            lock (this.m_ObjSync)
            {
                // Returns -1 when nothing matches.
                retValue = this.m_DataList.FindIndex(match);
            }

            return retValue;
        }
        
        /// <summary>
        /// 排序, comparer是比較用的資料
        /// </summary>
        /// <param name="comparer"></param>
        public virtual void Sort(IComparer<T> comparer)
        {
            lock (this.m_ObjSync)
            {
                // List.Sort is not stable, so items that compare equal may change places; a null
                // comparer uses Comparer<T>.Default.
                this.m_DataList.Sort(comparer);
            }
        }

        /// <summary>
        /// 取某範圍的物件
        /// </summary>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public virtual List<T> GetRange(int index, int count)
        {
            List<T> retValue;

            lock (this.m_ObjSync)
            {
                // Returns a shallow copy; throws when index or count is negative or index + count
                // exceeds Count.
                retValue = this.m_DataList.GetRange(index, count);
            }

            return retValue;
        }

        #region [Member Value] DataContext

        /// <summary>
        /// DataContext
        /// </summary>
        private IDataContext m_IDataContext = null;

        #endregion [Member Value] DataContext

        #region [Property] DataContext

        /// <summary>
        /// Data context that every add and delete path keeps in step, inside the lock; null, the
        /// default, leaves it out.
        /// </summary>
        public IDataContext DataContext
        {
            get
            {
                return m_IDataContext;
            }
            set
            {
                m_IDataContext = value;
            }
        }

        #endregion [Property] DataContext

        #endregion 介面實作
    }
}
