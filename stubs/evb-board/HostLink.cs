// Stand-in for the evaluation board, written from the program's callers (src/Main*.cs) and
// shared/evb-board.md.
//
// HostLink: the board's USB serial link to the host, over stdin/stdout (start.sh runs the board
// under socat pty,raw,echo=0,link=/dev/ttyACM0 EXEC:"mono evb-board.exe ..."). A background
// thread receives bytes and queues one string per line. The host ends lines with CR LF
// (SerialPort.NewLine = "\r\n"); a line ends at LF and every trailing CR is dropped, so
// WriteLine(null) gives an empty line. The link ends when stdin ends.

using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace EvbBoard
{
    internal sealed class HostLink
    {
        private readonly object gate = new object();
        private readonly Queue<string> lines = new Queue<string>();
        private readonly StringBuilder current = new StringBuilder();
        private readonly Stream input;
        private readonly Stream output;
        private bool finished;

        public HostLink(Stream input, Stream output)
        {
            this.input = input;
            this.output = output;
        }

        /// <summary>
        /// True once stdin has ended and every queued line has been taken.
        /// </summary>
        public bool IsFinished
        {
            get
            {
                lock (gate)
                {
                    return finished && lines.Count == 0;
                }
            }
        }

        /// <summary>
        /// True when at least one line is waiting.
        /// </summary>
        public bool HasLine
        {
            get
            {
                lock (gate)
                {
                    return lines.Count > 0;
                }
            }
        }

        public void Start()
        {
            Thread thread = new Thread(ReceiveLoop);
            thread.IsBackground = true;
            thread.Name = "evb-board receive";
            thread.Start();
        }

        /// <summary>
        /// Waits for the next line; null once the link has ended.
        /// </summary>
        public string Next()
        {
            lock (gate)
            {
                while (lines.Count == 0 && !finished)
                {
                    Monitor.Wait(gate);
                }
                return lines.Count > 0 ? lines.Dequeue() : null;
            }
        }

        /// <summary>
        /// The next line if one is waiting, otherwise null.
        /// </summary>
        public string TakeLine()
        {
            lock (gate)
            {
                return lines.Count > 0 ? lines.Dequeue() : null;
            }
        }

        public void Send(byte[] bytes, int count)
        {
            output.Write(bytes, 0, count);
            output.Flush();
        }

        private void ReceiveLoop()
        {
            byte[] buffer = new byte[4096];
            int count;
            try
            {
                while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    Received(buffer, count);
                }
            }
            catch (IOException)
            {
                // stdin closed: the link has ended.
            }
            lock (gate)
            {
                finished = true;
                Monitor.PulseAll(gate);
            }
        }

        private void Received(byte[] buffer, int count)
        {
            lock (gate)
            {
                for (int i = 0; i < count; i++)
                {
                    byte b = buffer[i];
                    if (b == (byte)'\n')
                    {
                        int end = current.Length;
                        while (end > 0 && current[end - 1] == '\r')
                        {
                            end--;
                        }
                        lines.Enqueue(current.ToString(0, end));
                        current.Clear();
                    }
                    else
                    {
                        current.Append((char)b);
                    }
                }
                Monitor.PulseAll(gate);
            }
        }
    }
}
