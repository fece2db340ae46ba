using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Net.Sockets;

namespace LibMqsy
{
    /// <summary>
    /// A TCP client of the game server. On the wire each message is a 4-byte little-endian length and
    /// then that many bytes. There is no background thread: Lua calls Update each step, and every
    /// callback runs there or in SendMsg, on the game's thread.
    /// </summary>
    public class NetClient
    {
        public delegate void DisconnectDelegate(NetClient online);
        public delegate void SendDelegate(NetClient online);

        //注册的消息处理
        internal MsgHelper helper;
        internal DisconnectDelegate disconnectDelegate;

        Socket socket;
        readonly List<byte> received = new List<byte>();

        /// <summary>
        /// A refused connection throws.
        /// </summary>
        public void Connect(string host, int port)
        {
            socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
            socket.Connect(host, port);
        }

        /// <summary>
        /// Reads what has arrived without blocking, hands each whole message to the registered
        /// helper, and notices a dropped connection.
        /// </summary>
        public void Update()
        {
            if (socket == null)
            {
                return;
            }
            bool dropped = false;
            var buffer = new byte[4096];
            while (!dropped && socket.Poll(0, SelectMode.SelectRead))
            {
                int count;
                try
                {
                    count = socket.Receive(buffer);
                }
                catch (SocketException)
                {
                    count = 0;
                }
                dropped = count == 0;
                received.AddRange(new ArraySegment<byte>(buffer, 0, count));
            }
            while (received.Count >= 4)
            {
                int len = BinaryPrimitives.ReadInt32LittleEndian(received.GetRange(0, 4).ToArray());
                if (received.Count < 4 + len)
                {
                    break;
                }
                byte[] data = received.GetRange(4, len).ToArray();
                received.RemoveRange(0, 4 + len);
                helper?.ReceiveDel?.Invoke(this, data, (uint)len);
            }
            if (dropped)
            {
                Close();
                disconnectDelegate?.Invoke(this);
            }
        }

        internal void Send(byte[] data)
        {
            var message = new byte[4 + data.Length];
            BinaryPrimitives.WriteInt32LittleEndian(message, data.Length);
            data.CopyTo(message, 4);
            socket.Send(message);
        }

        public void Close()
        {
            socket?.Close();
            socket = null;
            received.Clear();
        }
    }
}
