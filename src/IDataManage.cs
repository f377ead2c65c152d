/*
 * Declares the contract for a manager of items of type T. It is an ISubject that announces
 * changes, an IObserver of the items it holds, and an ITimeStamp whose stamp moves with the
 * collection. Its members split into notifying and silent mutations, lookups by id, group, index
 * or predicate, and access to the shared lock for grouping several calls into one atomic step.
 */
using System.Collections.Generic;

using CMN_Patterns.Observer;
using CMN_Patterns.TimeStamp;
using System.Runtime.Serialization;
using System.IO;

namespace CMN_DataManage
{
    public interface IDataManage<T> : ISubject, IObserver, ITimeStamp
    {
        /// <summary>
        /// 新增資料
        /// </summary>
        /// <param name="objData"></param>
        void Add(T objData);
        /// <summary>
        /// Same as Add, but the caller picks the message id observers receive.
        /// </summary>
        void Add(T objData, int nMsgNotify);

        /// <summary>
        ///  刪除資料, data要回傳之值
        /// </summary>
        /// <param name="objData"></param>
        void Delete(T objData);

        /// <summary>
        /// Removes every item, then sends one message; Clear does the same without a message.
        /// </summary>
        void DeleteAll();

        /// <summary>
        /// 取得該object的物件, objUID是唯一識別號
        /// </summary>
        /// <param name="objUID"></param>
        /// <returns></returns>
        T Find(string objUID);
        /// <summary>
        /// 依ObjectID找物件
        /// </summary>
        /// <param name="objectID"></param>
        /// <returns></returns>
        T FindByObjectID(uint objectID);
        /// <summary>
        /// 依GroupID找物件, 多筆
        /// </summary>
        /// <param name="groupID"></param>
        /// <returns></returns>
        List<T> FindByGroupID(uint groupID);

        /// <summary>
        /// The item exposed to observers while an add or delete message is being sent.
        /// </summary>
        T EditObject
        {
            get;
            set;
        }

        /// <summary>
        /// 目前的object(有可能為編輯當中物件, 非db中之物件)
        /// current物件
        /// </summary>
        T Current
        {
            get;
            set;
        }
        /// <summary>
        /// Sets Current and sends the current-change message with parameter attached.
        /// </summary>
        void SetCurrentWithParameter(T currentObject, object parameter);
        /// <summary>
        /// 設定Current不通知訊息
        /// </summary>
        /// <param name="currentObject"></param>
        void SetCurrentNoNotifyMessage(T currentObject);

        /// <summary>
        ///  判定該筆object是否存在
        /// </summary>
        /// <param name="objData"></param>
        /// <returns></returns>
        bool IsExist(T objData);

        /// <summary>
        /// 讀取檔案時, 此物件要做的動作
        /// </summary>
        /// <param name="formatter"></param>
        /// <param name="stream"></param>
        void Deserialize(IFormatter formatter, Stream stream);

        /// <summary>
        ///  存檔檔案時, 此物件要做的動作
        /// </summary>
        /// <param name="formatter"></param>
        /// <param name="stream"></param>
        void Serialize(IFormatter formatter, Stream stream);

        /// <summary>
        /// DataManage是否有資料改變
        /// </summary>
        bool DataChanged
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the manager itself, not of any item it holds.
        /// </summary>
        string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Caller-owned value that the collection operations never read.
        /// </summary>
        object Tag
        {
            get;
            set;
        }

        /// <summary>
        /// Returns a snapshot list the caller can iterate without holding ObjSync.
        /// </summary>
        List<T> CopyDataList();

        /// <summary>
        /// Adds many items in one locked step and sends no message.
        /// </summary>
        void AddList(List<T> listAdd);

        /// <summary>
        /// Removes many items in one locked step and sends no message.
        /// </summary>
        void DeleteList(List<T> listDelete);

        /// <summary>
        /// Lock object guarding the item list; hold it to make several calls atomic.
        /// </summary>
        object ObjSync
        {
            get;
        }

        /// <summary>
        /// Replaces the contents and Current with those of dataManageRef.
        /// </summary>
        void Copy(IDataManage<T> dataManageRef);

        /// <summary>
        /// Subscribes the manager to every stored item that is an ISubject.
        /// </summary>
        void AttachManage();

        /// <summary>
        /// Unsubscribes the manager from every stored item that is an ISubject, leaving the items
        /// in place.
        /// </summary>
        void DetachManage();

        /// <summary>
        /// Gives every stored ISubject item the same GroupID.
        /// </summary>
        void SetGroupID(uint groupID);

        /// <summary>
        /// 將IOData移到特定位置
        /// </summary>
        /// <param name="item"></param>
        /// <param name="pos"></param>
        void Move(T item, int pos);
        /// <summary>
        /// 新增物件中, 不送訊息
        /// </summary>
        /// <param name="objData"></param>
        void AddWithoutNotify(T objData);
        /// <summary>
        /// 刪除物件, 不送訊息
        /// </summary>
        /// <param name="objData"></param>
        void DeleteWithoutNotify(T objData);

        /// <summary>
        /// 開始存取物件個數
        /// </summary>
        int DataCount
        {
            get;
        }

        /// <summary>
        /// Removes every item and sends no message.
        /// </summary>
        void Clear();

        /// <summary>
        /// 搜尋物件是否存在
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        bool Contains(T item);

        /// <summary>
        /// Returns the item at index in the manager's current order.
        /// </summary>
        T GetDatabyIndex(int index);

        /// <summary>
        /// 以 value取得 index值
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        int IndexOf(T item);

        /// <summary>
        /// 搜尋物件
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        T Find(System.Predicate<T> match);

        /// <summary>
        /// 搜尋物件, 全部找出
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        List<T> FindAll(System.Predicate<T> match);
        /// <summary>
        /// 插入物件, 不送訊息
        /// </summary>
        /// <param name="objData"></param>
        void InsertWithoutNotify(int index, T objData);

        /// <summary>
        /// 搜尋物件
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        int FindIndex(System.Predicate<T> match);

        /// <summary>
        /// 排序, comparer是比較用的資料
        /// </summary>
        /// <param name="comparer"></param>
        void Sort(IComparer<T> comparer);

        /// <summary>
        /// 取某範圍的物件
        /// </summary>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        List<T> GetRange(int index, int count);
    }
}
