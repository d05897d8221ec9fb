// Stand-in for the positioner behind the HART channel (the device is not to be had here). The
// device's items are the Item=Value lines of a text file (Cmd167_008_Value=0, ...), which a
// person edits while the panel runs. As on a real channel, every answer comes later, on
// invokeControl's thread; none comes while invokeControl is null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using IKS.DTM.PrivateFunctions;

namespace Frame
{
    public class DeviceChannel : ICommunication
    {
        private readonly string m_Path;

        public DeviceChannel(string path)
        {
            m_Path = path;
        }

        public Control invokeControl { get; set; }
        public event ReadResultEventHandler ReadAsyncEvent;
        public event CommunicationResultEventHandler WriteAsyncEvent;
        public event CommunicationResultEventHandler ErrorAsyncEvent;

        /// <summary>
        /// Answers the file's value of the item then, or an error if the file lacks it.
        /// </summary>
        public void readAsync(string item)
        {
            Answer(() =>
            {
                string[] lines = File.ReadAllLines(m_Path);
                int line = Find(lines, item);
                if (line < 0)
                {
                    ErrorAsyncEvent?.Invoke(new ItemEventArgs(item, null));
                }
                else
                {
                    ReadAsyncEvent?.Invoke(new ItemEventArgs(item, lines[line].Substring(lines[line].IndexOf('=') + 1).Trim()));
                }
            });
        }

        /// <summary>
        /// Writes each value into the file; an item that the file lacks answers an error.
        /// </summary>
        public void writeAsyncGroup(string[] items, string[] values)
        {
            Answer(() =>
            {
                string[] lines = File.ReadAllLines(m_Path);
                List<ItemEventArgs> answers = new List<ItemEventArgs>();
                for (int index = 0; index < items.Length; index++)
                {
                    int line = Find(lines, items[index]);
                    if (line >= 0)
                    {
                        lines[line] = items[index] + "=" + values[index];
                    }
                    answers.Add(new ItemEventArgs(items[index], line < 0 ? null : values[index]));
                }
                File.WriteAllLines(m_Path, lines);
                foreach (ItemEventArgs answer in answers)
                {
                    (answer.Value == null ? ErrorAsyncEvent : WriteAsyncEvent)?.Invoke(answer);
                }
            });
        }

        private static int Find(string[] lines, string item)
        {
            for (int line = 0; line < lines.Length; line++)
            {
                int equals = lines[line].IndexOf('=');
                if (equals > 0 && lines[line].Substring(0, equals).Trim() == item)
                {
                    return line;
                }
            }
            return -1;
        }

        private void Answer(Action answer)
        {
            Control control = invokeControl;
            if (control != null)
            {
                control.BeginInvoke(answer);
            }
        }

        private class ItemEventArgs : IReadItemEventArgs
        {
            public ItemEventArgs(string item, string value)
            {
                Item = item;
                Value = value;
            }

            public string Item { get; private set; }
            public string Value { get; private set; }
        }
    }
}
