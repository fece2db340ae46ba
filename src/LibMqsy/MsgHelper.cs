using System.IO;

namespace LibMqsy
{
    /// <summary>
    /// Builds and reads the game server's binary messages for Lua (little-endian, strings as
    /// BinaryWriter lays them out), sends them on a NetClient and hands the ones that arrive to
    /// ReceiveDel.
    /// </summary>
    public class MsgHelper
    {
        public delegate void ReceiveDelegate(NetClient online, byte[] data, uint len);

        public ReceiveDelegate ReceiveDel;

        BinaryWriter writer;
        BinaryReader reader;

        /// <summary>
        /// From now on each whole message on online goes to ReceiveDel, and the drop of its
        /// connection calls dDelegate once.
        /// </summary>
        public void RegNetClient(NetClient online, NetClient.DisconnectDelegate dDelegate)
        {
            online.helper = this;
            online.disconnectDelegate = dDelegate;
        }

        public void UnRegNetClient(NetClient online)
        {
            online.helper = null;
            online.disconnectDelegate = null;
        }

        /// <summary>
        /// Reads the first len bytes of data; reading past them throws.
        /// </summary>
        public void InitReadBuf(byte[] data, uint len)
        {
            reader = new BinaryReader(new MemoryStream(data, 0, (int)len));
        }

        public int ReadInt8()
        {
            return reader.ReadSByte();
        }

        public int ReadUInt8()
        {
            return reader.ReadByte();
        }

        public int ReadInt16()
        {
            return reader.ReadInt16();
        }

        public int ReadUInt16()
        {
            return reader.ReadUInt16();
        }

        public int ReadInt32()
        {
            return reader.ReadInt32();
        }

        public uint ReadUInt32()
        {
            return reader.ReadUInt32();
        }

        public long ReadInt64()
        {
            return reader.ReadInt64();
        }

        public string ReadStr()
        {
            return reader.ReadString();
        }

        public void InitWriteBuf()
        {
            writer = new BinaryWriter(new MemoryStream());
        }

        // The 8-bit writers keep the low 8 bits.
        public void WriteInt8(short num)
        {
            writer.Write((sbyte)num);
        }

        public void WriteUInt8(short num)
        {
            writer.Write((byte)num);
        }

        public void WriteInt16(short num)
        {
            writer.Write(num);
        }

        public void WriteUInt16(ushort num)
        {
            writer.Write(num);
        }

        public void WriteInt32(int num)
        {
            writer.Write(num);
        }

        public void WriteUInt32(uint num)
        {
            writer.Write(num);
        }

        public void WriteInt64(long num)
        {
            writer.Write(num);
        }

        public void WriteStr(string info)
        {
            writer.Write(info ?? "");
        }

        /// <summary>
        /// Sends what was written since InitWriteBuf as one message, then calls sendDelegate.
        /// </summary>
        public void SendMsg(NetClient online, NetClient.SendDelegate sendDelegate)
        {
            online.Send(((MemoryStream)writer.BaseStream).ToArray());
            if (sendDelegate != null)
            {
                sendDelegate(online);
            }
        }
    }
}
