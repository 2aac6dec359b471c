/*
 * Hands arrays of strings to HandleData.WriteToXml through a ConcurrentQueue and Host's own Alarm
 * event. The Host constructor subscribes HostHandleAlarm to Alarm, so AddString can raise the
 * event right after enqueuing. The handler then runs on the caller's thread, dequeuing and writing
 * items until the queue is empty, so AddString returns only after that drain finishes.
 */
using System;
using System.Collections.Concurrent;

namespace GarvaNia
{
    public class FileWriter
    {
        public class Host
        {
            //队列自定义类型
            private ConcurrentQueue<string[]> DataQueue = new ConcurrentQueue<string[]>();

            //事件委托必须定义，并且参数是固定的有两个：object对象和eventArgs参数
            public delegate void AlarmEventHandler(object sender, EventArgs e);

            //定义一个事件：
            public event AlarmEventHandler Alarm;

            //事件回调
            public void AddString(String[] s)
            {
                DataQueue.Enqueue(s);
                if (DataQueue.Count != 0)//将修改的值传递到事件
                    Alarm(this, new EventArgs());//如果不订阅事件就会当成空处理，因此这里要去订阅事件，订阅的时候构造方法中自动完成
            }

            //构造方法中订阅已存在的事件
            public Host()
            {
                //订阅Host类中自身的Alarm事件,参数的对象参数是事件的订阅方法名
                Alarm += new AlarmEventHandler(HostHandleAlarm);
            }

            /*
             * 订阅事件API
             * 事件定义了两个参数：sender,e
             * sender 代表对象的来闪，object类型的，在方法中可以直接写对象
             * e 事件订阅的参数，是一个EventArgs类型或者其子类型的参数
             */
            private void HostHandleAlarm(object sender, EventArgs e)
            {
                //消息自定义类型：

                while (DataQueue.Count != 0)
                {
                    string[] newPacket;
                    // Items are written in the order they were enqueued.
                    DataQueue.TryDequeue(out newPacket);
                    HandleData.WriteToXml(newPacket);
                }
            }

        }
    }
}
