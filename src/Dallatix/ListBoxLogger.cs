/*
 * Shows log text in a WinForms ListBox, one item per line, from any thread. ListBoxLogger builds
 * the line in progress in CurrentLine and keeps it as the list box's last item. Every list box
 * change goes through ThreadSaveListBox, which re-runs the call on the control's UI thread when
 * needed. Logger fixes the Write/WriteLine contract, so WriteStream can copy a StreamReader into
 * any logger line by line.
 */
using System;
using System.Windows.Forms;
using System.IO;


namespace Dallatix
{
      public abstract class Logger
    {
        public abstract void Write(string Text);
        public abstract void WriteLine(string Text);

        /// <summary>
        /// Reads until EndOfStream and logs each line as its own item; the reader is neither closed
        /// nor rewound here.
        /// </summary>
        public void WriteStream(StreamReader sr)
        {
            while (!sr.EndOfStream)
            {
                WriteLine(sr.ReadLine());
            }
        }
        
    }

    class ThreadSaveListBox
    {
        private ListBox listBox;

        public ThreadSaveListBox(ListBox listBox)
        {
            this.listBox = listBox;
        }

        public void Clear()
        {
            // Invoke runs the same method synchronously on the control's owning thread, where
            // InvokeRequired is false, so that second call does the work while the caller waits.
            if (listBox.InvokeRequired)
            {
                listBox.Invoke(new Action(() => Clear()));
                return;
            }
            listBox.Items.Clear();
        }
        public void AddItem(string Item)
        {
            if (listBox.InvokeRequired)
            {
                // Create a delegate to pass this
                listBox.Invoke(new Action<string>((s) => AddItem(s)), Item);
                return;
            }
            listBox.Items.Add(Item);
        }
        public void SetItem(int Index, string Item)
        {
            if (listBox.InvokeRequired)
            {
                // Create a delegate to pass this
                listBox.Invoke(new Action<int,string>((i, s) => SetItem(i, s)),Index, Item);
                return;
            }
            listBox.Items[Index] = Item;
        }
        public void RemoveAt(int Index)
        {
            if (listBox.InvokeRequired)
            {
                // Create a delegate to pass this
                listBox.Invoke(new Action<int>((i) => RemoveAt(i)), Index);
                return;
            }
            listBox.Items.RemoveAt(Index);
        }
        /// <summary>
        /// Reads Count directly on the calling thread, without going through Invoke like the other
        /// members.
        /// </summary>
        public int GetItemCount()
        {
            return listBox.Items.Count; //atomic access
        }
        public void SetSelectedIndex(int Index)
        {
            if (listBox.InvokeRequired)
            {
                // Create a delegate to pass this
                listBox.Invoke(new Action<int>((i) => SetSelectedIndex(i)), Index);
                return;
            }
            listBox.SelectedIndex = Index;
        }

    }

    class ListBoxLogger : Logger
    {
        private ThreadSaveListBox lbLog;
        /// <summary>
        /// When true, every change shows on the last item at once and that item is selected so the
        /// list scrolls to it; when false, text gathers in CurrentLine and reaches the list box
        /// only on NewLine or SetFollow(true).
        /// </summary>
        private bool Follow;
        /// <summary>
        /// Text of the line being built; the list box's last item holds it, or an older copy of it
        /// while Follow is false.
        /// </summary>
        private string CurrentLine;

        public ListBoxLogger(ListBox lbLog)
            :base()
        {
            this.lbLog = new ThreadSaveListBox(lbLog);
            Follow = true;
            Clear();
        }

        /// <summary>
        /// Leaves one empty item, so the last item is the current line from the start.
        /// </summary>
        public void Clear()
        {
            lbLog.Clear();
            CurrentLine = "";
            lbLog.AddItem("");
            if (Follow)
            {
                lbLog.SetSelectedIndex(lbLog.GetItemCount() - 1);
            }
        }

        public void SetFollow(bool Follow)
        {
            this.Follow = Follow;
            if (Follow)
            {
                lbLog.SetItem(lbLog.GetItemCount() - 1, CurrentLine);
                lbLog.SetSelectedIndex(lbLog.GetItemCount() - 1);
            }
        }

        /// <summary>
        /// Flushes the current line into the last item when Follow is off, then starts a new empty
        /// item for the next line.
        /// </summary>
        public void NewLine()
        {
            if (!Follow)
            {
                lbLog.SetItem(lbLog.GetItemCount() - 1, CurrentLine);
            }
            CurrentLine = "";
            lbLog.AddItem("");
            if (Follow)
            {
                lbLog.SetSelectedIndex(lbLog.GetItemCount() - 1);
            }
        }

        public override void Write(string Text)
        {
            if (Text == null)
            {
                return;
            }
            if (Text == "")
            {
                return;
            }
            for (int i = 0; i < Text.Length; i++)
            {
                // Character 8 (backspace) removes the last character instead of being added, and
                // does nothing on an empty line; writing "ab\bc" gives "ac".
                if (Text[i] == 8)
                {
                    if (CurrentLine.Length > 0)
                    {
                        CurrentLine = CurrentLine.Substring(0, CurrentLine.Length - 1);
                    }
                }
                else
                {
                    CurrentLine += Text[i];
                }
            }
            if (Follow)
            {
                lbLog.SetItem(lbLog.GetItemCount() - 1, CurrentLine);
            }
        }

        public override void WriteLine(string Text)
        {
            Write(Text);
            // Drops the oldest items before the next line is added, so the list holds at most
            // 10001 items: 10000 plus the fresh empty one.
            while (lbLog.GetItemCount() > 10000)
            {
                lbLog.RemoveAt(0);
            }
            NewLine();
        }

        /// <summary>
        /// Writes the count, a colon and each byte as two hex digits, then ends the line; Data
        /// {0x0A, 0xFF} with Offset 0 and Count 2 gives "2: 0A FF".
        /// </summary>
        public void Dump(byte[] Data, int Offset, int Count)
        {
            Write(Count.ToString() + ":");
            for (int i = 0; i < Count; i++)
            {
                Write(" " + Data[Offset + i].ToString("X2"));
            }
            NewLine();
        }

        public void Dump(byte[] Data)
        {
            Dump(Data, 0, Data.Length);
        }

    }
}
