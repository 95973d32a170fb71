using System;
using System.Collections.Generic;
using System.Text;
using TWN4;

namespace NFC.NDEFMessage
{
    /// <summary>
    /// One NDEF record. A null Type, ID or Payload means the field is absent; count is the
    /// record's position in its message.
    /// </summary>
    class Record
    {
        public byte TypeNameFormat;
        public byte[] Type;
        public byte[] ID;
        public byte[] Payload;
        public int count;

        public Record(byte TNF, byte[] Type, byte[] ID, byte[] Payload, int count)
        {
            this.TypeNameFormat = TNF;
            this.Type = Type;
            this.ID = ID;
            this.Payload = Payload;
            this.count = count;
        }

        // The text forms read the bytes as ASCII, as the record editor writes them.
        public string GetTypeString()
        {
            return GetString(Type);
        }

        public string GetIDString()
        {
            return GetString(ID);
        }

        public string GetPayloadString()
        {
            return GetString(Payload);
        }

        // The hex forms give two digits per byte separated by spaces, e.g. "55 01".
        public string GetTypeByteString()
        {
            return GetByteString(Type);
        }

        public string GetIDByteString()
        {
            return GetByteString(ID);
        }

        public string GetPayloadByteString()
        {
            return GetByteString(Payload);
        }

        public string GetTypeNameFormat()
        {
            foreach (TSNEPCMD TNF in new TTNFTypes())
            {
                if (TNF.Token == TypeNameFormat)
                {
                    return TNF.Name;
                }
            }
            return "";
        }

        public int GetPayloadLenght()
        {
            return Payload.Length;
        }

        public byte[] GetPayloadByte()
        {
            return Payload;
        }

        /// <summary>
        /// The URI prefix that the first payload byte codes; unknown codes give "".
        /// </summary>
        public string GetURIType()
        {
            foreach (TSNEPCMD URIType in new TURITypes())
            {
                if (URIType.Token == Payload[0])
                {
                    return URIType.Name;
                }
            }
            return "";
        }

        public override string ToString()
        {
            return "Record #" + (count + 1) + ": " + GetTypeNameFormat();
        }

        private static string GetString(byte[] Data)
        {
            return Data == null ? "" : Encoding.ASCII.GetString(Data);
        }

        private static string GetByteString(byte[] Data)
        {
            return Data == null ? "" : BitConverter.ToString(Data).Replace('-', ' ');
        }
    }

    /// <summary>
    /// The records of one NDEF message, with its encoding to bytes and back.
    /// </summary>
    class NDEFRecords : List<Record>
    {
        private const byte MB = 0x80, ME = 0x40, SR = 0x10, IL = 0x08;

        /// <summary>
        /// Encodes the records as one NDEF message; an empty list gives an empty array.
        /// </summary>
        public byte[] GetBytes(NDEFRecords Records)
        {
            List<byte> Message = new List<byte>();
            for (int i = 0; i < Records.Count; i++)
            {
                Record R = Records[i];
                byte[] Type = R.Type ?? new byte[0];
                byte[] Payload = R.Payload ?? new byte[0];

                byte Header = (byte)(R.TypeNameFormat & 0x07);
                if (i == 0) Header |= MB;
                if (i == Records.Count - 1) Header |= ME;
                if (Payload.Length < 256) Header |= SR;
                if (R.ID != null) Header |= IL;

                Message.Add(Header);
                Message.Add((byte)Type.Length);
                if (Payload.Length < 256)
                {
                    Message.Add((byte)Payload.Length);
                }
                else
                {
                    Message.Add((byte)(Payload.Length >> 24));
                    Message.Add((byte)(Payload.Length >> 16));
                    Message.Add((byte)(Payload.Length >> 8));
                    Message.Add((byte)Payload.Length);
                }
                if (R.ID != null) Message.Add((byte)R.ID.Length);
                Message.AddRange(Type);
                if (R.ID != null) Message.AddRange(R.ID);
                Message.AddRange(Payload);
            }
            return Message.ToArray();
        }

        /// <summary>
        /// Decodes an NDEF message into records numbered from 0. An empty type or payload is
        /// taken as absent (null); the ID is present whenever the IL flag is set.
        /// </summary>
        public NDEFRecords GetMessage(byte[] Message)
        {
            ReaderTools Tools = new ReaderTools();
            NDEFRecords Records = new NDEFRecords();
            int Offset = 0;
            while (Offset < Message.Length)
            {
                byte Header = Message[Offset++];
                int TypeLength = Message[Offset++];
                int PayloadLength;
                if ((Header & SR) != 0)
                {
                    PayloadLength = Message[Offset++];
                }
                else
                {
                    PayloadLength = (Message[Offset] << 24) | (Message[Offset + 1] << 16) | (Message[Offset + 2] << 8) | Message[Offset + 3];
                    Offset += 4;
                }
                int IDLength = (Header & IL) != 0 ? Message[Offset++] : 0;

                byte[] Type = TypeLength > 0 ? Tools.GetSegmentFromByteArray(Message, Offset, TypeLength) : null;
                Offset += TypeLength;
                byte[] ID = (Header & IL) != 0 ? Tools.GetSegmentFromByteArray(Message, Offset, IDLength) : null;
                Offset += IDLength;
                byte[] Payload = PayloadLength > 0 ? Tools.GetSegmentFromByteArray(Message, Offset, PayloadLength) : null;
                Offset += PayloadLength;

                Records.Add(new Record((byte)(Header & 0x07), Type, ID, Payload, Records.Count));
            }
            return Records;
        }
    }
}
