// Stand-in for the Unity engine's old high-level networking (UnityEngine.Networking.MessageBase, NetworkMessage, NetworkWriter, NetworkReader): messages and their byte form.
using System.IO;
using System.Text;

namespace UnityEngine.Networking
{
    public delegate void NetworkMessageDelegate(NetworkMessage netMsg);

    /// <summary>Base of the network messages; subclasses write and read their own fields.</summary>
    public abstract class MessageBase
    {
        public virtual void Serialize(NetworkWriter writer) { }
        public virtual void Deserialize(NetworkReader reader) { }
    }

    /// <summary>Message numbers the networking sends itself; user messages use numbers above Highest.</summary>
    public class MsgType
    {
        public const short Connect = 32;
        public const short Disconnect = 33;
        public const short Highest = 47;
    }

    /// <summary>A received message: its number, the connection it came on, and its bytes.</summary>
    public class NetworkMessage
    {
        public short msgType;
        public NetworkConnection conn;
        public NetworkReader reader;
        public int channelId;

        public TMsg ReadMessage<TMsg>() where TMsg : MessageBase, new()
        {
            var msg = new TMsg();
            msg.Deserialize(reader);
            return msg;
        }

        public void ReadMessage<TMsg>(TMsg msg) where TMsg : MessageBase
        {
            msg.Deserialize(reader);
        }
    }

    public class NetworkWriter
    {
        private readonly MemoryStream _stream = new MemoryStream();
        private readonly BinaryWriter _writer;

        public NetworkWriter()
        {
            // Strings go through BinaryWriter, so each gets a 7-bit-encoded length prefix. Unity's
            // NetworkWriter writes a ushort byte count instead, so the two byte forms differ.
            _writer = new BinaryWriter(_stream, Encoding.UTF8);
        }

        public short Position
        {
            get { return (short)_stream.Position; }
        }

        public byte[] ToArray()
        {
            _writer.Flush();
            return _stream.ToArray();
        }

        public void Write(byte value) { _writer.Write(value); }
        public void Write(bool value) { _writer.Write(value); }
        public void Write(short value) { _writer.Write(value); }
        public void Write(int value) { _writer.Write(value); }
        public void Write(uint value) { _writer.Write(value); }
        public void Write(long value) { _writer.Write(value); }
        public void Write(float value) { _writer.Write(value); }
        public void Write(double value) { _writer.Write(value); }

        /// <summary>A null string is written as empty.</summary>
        public void Write(string value) { _writer.Write(value ?? ""); }

        public void WriteBytesAndSize(byte[] buffer, int count)
        {
            // This stub has no size check, so a count above 65535 wraps in the cast (70000 is
            // written as 4464). Unity logs an error and writes nothing.
            _writer.Write((ushort)count);
            if (count > 0)
                _writer.Write(buffer, 0, count);
        }

        public void Write(Vector2 value) { Write(value.x); Write(value.y); }
        public void Write(Vector3 value) { Write(value.x); Write(value.y); Write(value.z); }
        public void Write(Quaternion value) { Write(value.x); Write(value.y); Write(value.z); Write(value.w); }
        public void Write(Color value) { Write(value.r); Write(value.g); Write(value.b); Write(value.a); }

        public void Write(MessageBase msg)
        {
            msg.Serialize(this);
        }
    }

    public class NetworkReader
    {
        private readonly BinaryReader _reader;

        public NetworkReader(byte[] buffer)
        {
            _reader = new BinaryReader(new MemoryStream(buffer ?? new byte[0]), Encoding.UTF8);
        }

        public uint Position
        {
            get { return (uint)_reader.BaseStream.Position; }
        }

        public int Length
        {
            get { return (int)_reader.BaseStream.Length; }
        }

        public byte ReadByte() { return _reader.ReadByte(); }
        public bool ReadBoolean() { return _reader.ReadBoolean(); }
        public short ReadInt16() { return _reader.ReadInt16(); }
        public int ReadInt32() { return _reader.ReadInt32(); }
        public uint ReadUInt32() { return _reader.ReadUInt32(); }
        public long ReadInt64() { return _reader.ReadInt64(); }
        public float ReadSingle() { return _reader.ReadSingle(); }
        public double ReadDouble() { return _reader.ReadDouble(); }
        public string ReadString() { return _reader.ReadString(); }

        public byte[] ReadBytesAndSize()
        {
            ushort count = _reader.ReadUInt16();
            // BinaryReader.ReadBytes returns a shorter array when the stream ends early. Unity's
            // reader throws when reading past the end.
            return count == 0 ? new byte[0] : _reader.ReadBytes(count);
        }

        public Vector2 ReadVector2() { return new Vector2(ReadSingle(), ReadSingle()); }
        public Vector3 ReadVector3() { return new Vector3(ReadSingle(), ReadSingle(), ReadSingle()); }
        public Quaternion ReadQuaternion() { return new Quaternion(ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle()); }
        public Color ReadColor() { return new Color(ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle()); }

        public TMsg ReadMessage<TMsg>() where TMsg : MessageBase, new()
        {
            var msg = new TMsg();
            msg.Deserialize(this);
            return msg;
        }
    }
}
