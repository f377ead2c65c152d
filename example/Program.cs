/*
 * A short example of a caller of the library: it derives a manager of Subjects that supplies the
 * four message ids, attaches an observer that prints each message, hands in a data context that
 * prints each add and delete, and then adds, finds and deletes a few items.
 */
using System;
using CMN_Data;
using CMN_DataManage;
using CMN_Patterns.Observer;

namespace CMN_DataManage.Example
{
    /// <summary>
    /// A manager of Subjects with its own message ids.
    /// </summary>
    public class ItemManage : DataManage<Subject>
    {
        public override int MsgDataAdd
        {
            get
            {
                return 1;
            }
        }

        public override int MsgDataDelete
        {
            get
            {
                return 2;
            }
        }

        public override int MsgCurrentChange
        {
            get
            {
                return 3;
            }
        }

        public override int MsgDataDeleteAll
        {
            get
            {
                return 4;
            }
        }
    }

    /// <summary>
    /// Prints each message of the manager with its EditObject and Current.
    /// </summary>
    public class PrintObserver : IObserver
    {
        public void Update(object subject, int nMsgNotify, object parameter)
        {
            ItemManage manage = (ItemManage)subject;

            Console.WriteLine("message {0}: EditObject {1}, Current {2}", nMsgNotify, NameOf(manage.EditObject), NameOf(manage.Current));
        }

        public static string NameOf(Subject item)
        {
            return (null != item) ? item.Name : "-";
        }
    }

    /// <summary>
    /// Prints each item that reaches the data context.
    /// </summary>
    public class PrintDataContext : IDataContext
    {
        public void Add(object objData)
        {
            Console.WriteLine("data context: Add {0}", ((Subject)objData).Name);
        }

        public void Delete(object objData)
        {
            Console.WriteLine("data context: Delete {0}", ((Subject)objData).Name);
        }
    }

    public static class Program
    {
        public static void Main()
        {
            ItemManage manage = new ItemManage();
            manage.Attach(new PrintObserver());
            manage.DataContext = new PrintDataContext();

            Subject apple = new Subject { ObjectID = 1, GroupID = 10, Name = "apple" };
            Subject pear = new Subject { ObjectID = 2, GroupID = 10, Name = "pear" };
            Subject plum = new Subject { ObjectID = 3, GroupID = 20, Name = "plum" };

            manage.Add(apple);
            manage.Add(pear);
            manage.Add(plum, 100);
            Console.WriteLine("DataCount {0}", manage.DataCount);

            manage.Current = pear;
            Console.WriteLine("FindByObjectID(3): {0}", PrintObserver.NameOf(manage.FindByObjectID(3)));
            Console.WriteLine("FindByGroupID(10): {0}", string.Join(", ", manage.FindByGroupID(10).ConvertAll(PrintObserver.NameOf)));

            manage.Delete(pear);
            Console.WriteLine("DataCount {0}", manage.DataCount);

            manage.DeleteAll();
            Console.WriteLine("DataCount {0}", manage.DataCount);
        }
    }
}
