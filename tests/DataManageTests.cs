/*
 * Tests of DataManage, one for each job in the library's job list and then the rules in
 * DataManage's comments that those jobs rest on. They run through TestManage, a manager derived as
 * a caller would derive one, with plain Subjects (and strings, which are no ISubject) as items.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CMN_Data;
using CMN_DataManage;
using CMN_Patterns.Observer;
using Xunit;

namespace CMN_DataManage.Tests
{
    /// <summary>
    /// A caller's manager: supplies the four message ids and records what reaches Update.
    /// </summary>
    internal class TestManage : DataManage<object>
    {
        /// <summary>
        /// The four ids are distinct small numbers, so each assertion on the recorder can tell
        /// which kind of change a message came from. The 42 and 99 used below are kept clear of
        /// them.
        /// </summary>
        public const int MSG_ADD = 1;
        public const int MSG_DELETE = 2;
        public const int MSG_CURRENT = 3;
        public const int MSG_DELETE_ALL = 4;

        /// <summary>
        /// Message ids that the items sent to this manager through Update.
        /// </summary>
        public List<int> m_listUpdate = new List<int>();

        /// <summary>
        /// Each override returns its constant, so the manager's messages carry the ids that the
        /// assertions compare against.
        /// </summary>
        public override int MsgDataAdd
        {
            get
            {
                return MSG_ADD;
            }
        }

        public override int MsgDataDelete
        {
            get
            {
                return MSG_DELETE;
            }
        }

        public override int MsgCurrentChange
        {
            get
            {
                return MSG_CURRENT;
            }
        }

        public override int MsgDataDeleteAll
        {
            get
            {
                return MSG_DELETE_ALL;
            }
        }

        /// <summary>
        /// The items call the manager back through this override once they are attached. It only
        /// records the id, which lets Follows ask whether a given item's Notify still reaches this
        /// manager.
        /// </summary>
        public override void Update(object subject, int nMsgNotify, object parameter)
        {
            m_listUpdate.Add(nMsgNotify);
        }
    }

    /// <summary>
    /// Observer of a manager that records each message with what the manager shows while it runs.
    /// </summary>
    internal class Recorder : IObserver
    {
        /// <summary>
        /// The lists grow together, one entry per message, so index i of each list describes the
        /// same message.
        /// </summary>
        public List<int> m_listMsg = new List<int>();
        public List<object> m_listParameter = new List<object>();
        public List<object> m_listEditObject = new List<object>();
        public List<int> m_listCount = new List<int>();

        /// <summary>
        /// EditObject and DataCount are read while the message is being delivered. This is how the
        /// tests see the state the manager shows its observers in the middle of a change.
        /// </summary>
        public void Update(object subject, int nMsgNotify, object parameter)
        {
            // The cast holds only because each Recorder here is attached to a TestManage; on any
            // other subject it throws InvalidCastException.
            TestManage manage = (TestManage)subject;

            m_listMsg.Add(nMsgNotify);
            m_listParameter.Add(parameter);
            m_listEditObject.Add(manage.EditObject);
            m_listCount.Add(manage.DataCount);
        }
    }

    /// <summary>
    /// Data context that records each call and whether the manager's lock was held during it.
    /// </summary>
    internal class RecordingContext : IDataContext
    {
        /// <summary>
        /// Must be set before the context is handed to the manager, because each call reads its
        /// ObjSync.
        /// </summary>
        public TestManage m_manage;
        public List<string> m_listCall = new List<string>();

        public void Add(object objData)
        {
            // Monitor.IsEntered tells whether the calling thread holds ObjSync, so each entry ends
            // in True or False.
            m_listCall.Add("Add " + ((Subject)objData).Name + " " + Monitor.IsEntered(m_manage.ObjSync));
        }

        public void Delete(object objData)
        {
            m_listCall.Add("Delete " + ((Subject)objData).Name + " " + Monitor.IsEntered(m_manage.ObjSync));
        }
    }

    /// <summary>
    /// Orders Subjects by ObjectID.
    /// </summary>
    internal class ObjectIDComparer : IComparer<object>
    {
        /// <summary>
        /// Compares the unsigned ids, so items sort a, b, c by ids 1, 2, 3; an item that is not a
        /// Subject throws on the cast.
        /// </summary>
        public int Compare(object x, object y)
        {
            return ((Subject)x).ObjectID.CompareTo(((Subject)y).ObjectID);
        }
    }

    public class DataManageTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts with an empty manager, a
        /// fresh recorder and fresh Subjects.
        /// </summary>
        private TestManage m_manage = new TestManage();
        private Recorder m_recorder = new Recorder();
        /// <summary>
        /// a and c share group 10 while b is in group 20, which the group lookups rely on.
        /// </summary>
        private Subject m_a = new Subject { ObjectID = 1, GroupID = 10, Name = "a" };
        private Subject m_b = new Subject { ObjectID = 2, GroupID = 20, Name = "b" };
        private Subject m_c = new Subject { ObjectID = 3, GroupID = 10, Name = "c" };

        public DataManageTests()
        {
            // Attaching the recorder here means each message of a test is recorded from index 0
            // on.
            m_manage.Attach(m_recorder);
        }

        /// <summary>
        /// Sends message 99 from item and tells whether it reached the manager's Update.
        /// </summary>
        private bool Follows(TestManage manage, Subject item)
        {
            // Clearing first keeps ids from earlier calls from making the answer true.
            manage.m_listUpdate.Clear();
            // 99 matches none of the four message ids, so finding it can only mean this item's
            // Notify reached the manager.
            item.Notify(99);
            return manage.m_listUpdate.Contains(99);
        }

        [Fact]
        public void Add_StoresAttachesMakesCurrentAndSendsTheMessageWithEditObject()
        {
            // Only growth of the stamp is asserted, not its size, so the earlier value is kept.
            long nStamp = m_manage.TimeStamp.Value;

            // Adding a twice checks that duplicates are kept, giving three entries; passing 42
            // checks that the given id replaces MSG_ADD as the message.
            m_manage.Add(m_a);
            m_manage.Add(m_a);
            m_manage.Add(m_b, 42);

            Assert.Equal(new object[] { m_a, m_a, m_b }, m_manage.CopyDataList());
            Assert.Same(m_b, m_manage.Current);
            Assert.True(m_manage.DataChanged);
            Assert.True(m_manage.TimeStamp.Value > nStamp);
            Assert.Equal(new[] { TestManage.MSG_ADD, TestManage.MSG_ADD, 42 }, m_recorder.m_listMsg);
            // EditObject holds the added item while the message runs and is null afterwards, as
            // the next assertion checks.
            Assert.Equal(new object[] { m_a, m_a, m_b }, m_recorder.m_listEditObject);
            Assert.Null(m_manage.EditObject);
            Assert.True(Follows(m_manage, m_a));
        }

        [Fact]
        public void Delete_RemovesTheFirstEqualItemDetachesAndClearsCurrentOnlyWhenItWasTheItem()
        {
            // With b in the list twice, the delete must take only the first b. Recorder entries 0
            // to 2 are the adds, so the delete is entry 3.
            m_manage.Add(m_a);
            m_manage.Add(m_b);
            m_manage.Add(m_b);

            m_manage.Delete(m_b);

            Assert.Equal(new object[] { m_a, m_b }, m_manage.CopyDataList());
            // Current was b from the last Add, so deleting a b clears it even though another b
            // remains.
            Assert.Null(m_manage.Current);
            Assert.Equal(TestManage.MSG_DELETE, m_recorder.m_listMsg[3]);
            Assert.Same(m_b, m_recorder.m_listEditObject[3]);
            Assert.Null(m_manage.EditObject);

            // Puts b back as Current without a message, so deleting a shows that Current stays
            // when the deleted item is not it.
            m_manage.SetCurrentNoNotifyMessage(m_b);
            m_manage.Delete(m_a);

            Assert.Same(m_b, m_manage.Current);
            Assert.False(Follows(m_manage, m_a));
        }

        [Fact]
        public void DeleteAll_SendsOneMessageAfterAllAreGone_AndClearSendsNone()
        {
            // AddList sends nothing, so the recorder holds only what DeleteAll sends.
            m_manage.AddList(new List<object> { m_a, m_b });
            long nStamp = m_manage.TimeStamp.Value;

            m_manage.DeleteAll();

            Assert.Equal(new[] { TestManage.MSG_DELETE_ALL }, m_recorder.m_listMsg);
            // A count of 0 seen during the single message shows that it is sent after every item
            // is gone.
            Assert.Equal(new[] { 0 }, m_recorder.m_listCount);
            Assert.Null(m_manage.Current);
            Assert.True(m_manage.TimeStamp.Value > nStamp);
            Assert.False(Follows(m_manage, m_a) || Follows(m_manage, m_b));

            m_manage.AddList(new List<object> { m_a, m_c });
            // Clear empties the list and stops following the items but sends no message, so the
            // recorder still holds one entry.
            m_manage.Clear();

            Assert.Equal(0, m_manage.DataCount);
            Assert.Null(m_manage.Current);
            Assert.Single(m_recorder.m_listMsg);
            Assert.False(Follows(m_manage, m_c));
        }

        [Fact]
        public void Current_SetterAlwaysNotifies_WithParameterPassesIt_NoNotifySendsNothing()
        {
            // Setting a twice sends two messages, so the setter does not compare the old and new
            // values. "why" is passed through, and the no-notify call moves Current to c without a
            // fourth message.
            m_manage.Current = m_a;
            m_manage.Current = m_a;
            m_manage.SetCurrentWithParameter(m_b, "why");
            m_manage.SetCurrentNoNotifyMessage(m_c);

            Assert.Same(m_c, m_manage.Current);
            Assert.Equal(new[] { TestManage.MSG_CURRENT, TestManage.MSG_CURRENT, TestManage.MSG_CURRENT }, m_recorder.m_listMsg);
            Assert.Equal(new object[] { null, null, "why" }, m_recorder.m_listParameter);
        }

        [Fact]
        public void WithoutNotify_KeepsTheBookkeepingButSendsNothingAndKeepsCurrent()
        {
            // Current is set before the quiet adds to show that they leave it on a.
            m_manage.SetCurrentNoNotifyMessage(m_a);

            m_manage.AddWithoutNotify(m_a);
            // Inserting at 0 puts b ahead of a, so removing a leaves only b.
            m_manage.InsertWithoutNotify(0, m_b);
            // Taken after the adds, so the stamp assertion concerns the delete alone.
            long nStamp = m_manage.TimeStamp.Value;
            m_manage.DeleteWithoutNotify(m_a);

            Assert.Equal(new object[] { m_b }, m_manage.CopyDataList());
            Assert.Same(m_a, m_manage.Current);
            Assert.True(m_manage.TimeStamp.Value > nStamp);
            Assert.True(m_manage.DataChanged);
            Assert.Empty(m_recorder.m_listMsg);
            Assert.True(Follows(m_manage, m_b));
            Assert.False(Follows(m_manage, m_a));
        }

        [Fact]
        public void AddListAndDeleteList_SendNothing_AndSetCurrentByTheListsAndWhatRemains()
        {
            // With c listed twice, Current ends on the last item of the list and both copies are
            // stored.
            m_manage.AddList(new List<object> { m_a, m_c, m_c });

            Assert.Same(m_c, m_manage.Current);
            Assert.True(Follows(m_manage, m_a));

            // An empty list leaves Current as it was.
            m_manage.AddList(new List<object>());
            Assert.Same(m_c, m_manage.Current);

            // Only the first c goes, leaving a and c, and Current stays c. The second DeleteList
            // removes the last c and clears Current.
            m_manage.DeleteList(new List<object> { m_c });

            Assert.Equal(new object[] { m_a, m_c }, m_manage.CopyDataList());
            Assert.Same(m_c, m_manage.Current);

            m_manage.DeleteList(new List<object> { m_c });

            Assert.Null(m_manage.Current);
            Assert.Empty(m_recorder.m_listMsg);
        }

        [Fact]
        public void MoveAndSort_Reorder_AndMoveToItsOwnPlaceChangesNothing()
        {
            m_manage.AddList(new List<object> { m_c, m_a, m_b });
            long nStamp = m_manage.TimeStamp.Value;

            // c is already at index 0, so this move is expected to leave the stamp alone.
            m_manage.Move(m_c, 0);
            Assert.Equal(nStamp, m_manage.TimeStamp.Value);

            // From c, a, b, moving c to index 2 gives a, b, c.
            m_manage.Move(m_c, 2);
            Assert.Equal(new object[] { m_a, m_b, m_c }, m_manage.CopyDataList());
            Assert.True(m_manage.TimeStamp.Value > nStamp);

            // Moving a to the end and sorting again gives a, b, c once more, so a sort undoes a
            // move.
            m_manage.Sort(new ObjectIDComparer());
            m_manage.Move(m_a, 2);
            m_manage.Sort(new ObjectIDComparer());
            Assert.Equal(new object[] { m_a, m_b, m_c }, m_manage.CopyDataList());
        }

        [Fact]
        public void FindByIDAndGroup_TakeTheFirstInOrderAndSkipItemsThatAreNoSubject()
        {
            // aTwin has a's ids, so FindByObjectID(1) shows that the first match in list order
            // wins.
            Subject aTwin = new Subject { ObjectID = 1, GroupID = 10 };
            // The leading string is no ISubject, and the lookups must pass over it without
            // failing.
            m_manage.AddList(new List<object> { "plain", m_a, m_b, aTwin, m_c });

            Assert.Same(m_a, m_manage.FindByObjectID(1));
            Assert.Null(m_manage.FindByObjectID(7));
            Assert.Equal(new object[] { m_a, aTwin, m_c }, m_manage.FindByGroupID(10));
            Assert.Empty(m_manage.FindByGroupID(7));
            // Although a's Name is "a", the result is null, so this call does not match by Name.
            Assert.Null(m_manage.Find("a"));

            // SetGroupID(5) puts every Subject in group 5, so all four come back while the string
            // is skipped.
            m_manage.SetGroupID(5);

            Assert.Equal(new object[] { m_a, m_b, aTwin, m_c }, m_manage.FindByGroupID(5));
        }

        [Fact]
        public void Lookups_GiveTheListsAnswers()
        {
            m_manage.AddList(new List<object> { m_a, m_b, m_c });
            // Taken before the delete, to show the copy is a separate list that keeps three items.
            List<object> listCopy = m_manage.CopyDataList();
            Predicate<object> isGroup10 = item => ((Subject)item).GroupID == 10;

            Assert.Same(m_a, m_manage.Find(isGroup10));
            Assert.Equal(new object[] { m_a, m_c }, m_manage.FindAll(isGroup10));
            Assert.Equal(2, m_manage.FindIndex(item => item == m_c));
            Assert.Equal(1, m_manage.IndexOf(m_b));
            Assert.True(m_manage.Contains(m_b) && m_manage.IsExist(m_b));
            Assert.Same(m_c, m_manage.GetDatabyIndex(2));
            Assert.Equal(new object[] { m_b, m_c }, m_manage.GetRange(1, 2));

            m_manage.Delete(m_b);

            Assert.Equal(2, m_manage.DataCount);
            Assert.Equal(3, listCopy.Count);
            Assert.Null(m_manage.Find(item => item == m_b));
            Assert.Empty(m_manage.FindAll(item => item == m_b));
            Assert.Equal(-1, m_manage.FindIndex(item => item == m_b));
            Assert.Equal(-1, m_manage.IndexOf(m_b));
            Assert.False(m_manage.Contains(m_b) || m_manage.IsExist(m_b));
            // Once two items remain, index 2 is past the end, and -1 is never valid.
            Assert.Throws<ArgumentOutOfRangeException>(() => m_manage.GetDatabyIndex(2));
            Assert.Throws<ArgumentOutOfRangeException>(() => m_manage.GetDatabyIndex(-1));
        }

        [Fact]
        public void DetachManageAndAttachManage_StopAndResumeFollowingTheItems()
        {
            // The string cannot be followed, yet detaching and attaching must not fail on it.
            m_manage.AddList(new List<object> { m_a, "plain" });

            m_manage.DetachManage();

            Assert.False(Follows(m_manage, m_a));
            // Detaching stops following the items without removing them.
            Assert.Equal(2, m_manage.DataCount);

            m_manage.AttachManage();

            Assert.True(Follows(m_manage, m_a));
        }

        [Fact]
        public void Copy_TakesItemsAndCurrent_WithoutAttachMessageOrStamp()
        {
            // source holds a and b with a as Current. The target starts with c and DataChanged
            // cleared, so the copy must replace c and leave the flag and stamp alone.
            TestManage source = new TestManage();
            source.AddList(new List<object> { m_a, m_b });
            source.Current = m_a;
            m_manage.AddWithoutNotify(m_c);
            m_manage.DataChanged = false;
            long nStamp = m_manage.TimeStamp.Value;

            m_manage.Copy(source);

            Assert.Equal(new object[] { m_a, m_b }, m_manage.CopyDataList());
            Assert.Same(m_a, m_manage.Current);
            Assert.Equal(nStamp, m_manage.TimeStamp.Value);
            Assert.False(m_manage.DataChanged);
            Assert.Empty(m_recorder.m_listMsg);
            // Items copied in are not followed by the target.
            Assert.False(Follows(m_manage, m_a));
        }

        [Fact]
        public void TimeStampAndDataChanged_MoveOnEveryChangeButNotOnSortCopyOrSetGroupID()
        {
            // The stamp and flag are reset before each action, so each action must move both on
            // its own. After the adds the list is c, a, b, c, a, and the three deletes leave b, a.
            // Clear then empties it, and DeleteAll runs on an empty list yet is still expected to
            // count as a change.
            Action[] arrChange =
            {
                () => m_manage.Add(m_a),
                () => m_manage.Add(m_b, 42),
                () => m_manage.AddWithoutNotify(m_c),
                () => m_manage.InsertWithoutNotify(0, m_c),
                () => m_manage.AddList(new List<object> { m_a }),
                () => m_manage.Delete(m_a),
                () => m_manage.DeleteWithoutNotify(m_c),
                () => m_manage.DeleteList(new List<object> { m_c }),
                () => m_manage.Clear(),
                () => m_manage.DeleteAll(),
            };

            foreach (Action change in arrChange)
            {
                long nStamp = m_manage.TimeStamp.Value;
                m_manage.DataChanged = false;

                change();

                Assert.True(m_manage.TimeStamp.Value > nStamp);
                Assert.True(m_manage.DataChanged);
            }

            m_manage.AddList(new List<object> { m_b, m_a });
            long nStampKept = m_manage.TimeStamp.Value;

            m_manage.Sort(new ObjectIDComparer());
            m_manage.SetGroupID(3);
            // Sort, SetGroupID and a Copy from an empty manager are expected to keep the stamp,
            // even though the Copy empties this list.
            m_manage.Copy(new TestManage());

            Assert.Equal(nStampKept, m_manage.TimeStamp.Value);
        }

        [Fact]
        public void DataContext_GetsEveryAddAndDeleteInOrderInsideTheLock()
        {
            // The context gets the manager so that it can check ObjSync during each call.
            RecordingContext context = new RecordingContext { m_manage = m_manage };
            m_manage.DataContext = context;

            m_manage.Add(m_a);
            m_manage.Add(m_b);
            m_manage.Add(m_c);
            m_manage.Delete(m_a);
            m_manage.DeleteAll();

            // After a is deleted the list is b, c. The expected Delete c before Delete b shows
            // that DeleteAll hands items over from the end, and each call ran with ObjSync held.
            Assert.Equal(new[] { "Add a True", "Add b True", "Add c True", "Delete a True", "Delete c True", "Delete b True" }, context.m_listCall);
        }

        [Fact]
        public void ObjSync_HeldByACallerKeepsOtherThreadsOutButNotItself()
        {
            // This thread's own Add inside the lock goes through because Monitor locks are
            // reentrant, while the other thread blocks on ObjSync.
            Thread addOther = new Thread(() => m_manage.Add(m_b));

            lock (m_manage.ObjSync)
            {
                m_manage.Add(m_a);
                addOther.Start();

                // A false Join after 200 ms shows the other Add is still waiting. Once the lock is
                // released it gets in, so b follows a.
                Assert.False(addOther.Join(200));
                Assert.Equal(new object[] { m_a }, m_manage.CopyDataList());
            }

            Assert.True(addOther.Join(5000));
            Assert.Equal(new object[] { m_a, m_b }, m_manage.CopyDataList());
        }
    }
}
