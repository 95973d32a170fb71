using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace TWN4
{
    /// <summary>
    /// Byte array, hex text and version helpers for the reader protocol, and the lookup of the
    /// reader's serial port.
    /// </summary>
    class ReaderTools
    {
        /// <summary>
        /// Two uppercase hex digits per byte with no separators, e.g. {0x05, 0xA1} gives "05A1".
        /// </summary>
        public string GetPRSfromByteArray(byte[] Data)
        {
            StringBuilder PRS = new StringBuilder();
            foreach (byte b in Data)
            {
                PRS.Append(b.ToString("X2"));
            }
            return PRS.ToString();
        }

        /// <summary>
        /// Reads hex text back into bytes, two digits per byte; null or "" gives an empty array.
        /// </summary>
        public byte[] GetByteArrayfromPRS(string PRS)
        {
            if (PRS == null)
            {
                return new byte[0];
            }
            byte[] Data = new byte[PRS.Length / 2];
            for (int i = 0; i < Data.Length; i++)
            {
                Data[i] = Convert.ToByte(PRS.Substring(i * 2, 2), 16);
            }
            return Data;
        }

        /// <summary>
        /// Concatenates two arrays; a null array counts as empty.
        /// </summary>
        public byte[] AddByteArray(byte[] First, byte[] Second)
        {
            if (First == null) First = new byte[0];
            if (Second == null) Second = new byte[0];

            byte[] Result = new byte[First.Length + Second.Length];
            Array.Copy(First, Result, First.Length);
            Array.Copy(Second, 0, Result, First.Length, Second.Length);
            return Result;
        }

        public byte[] AddByte2Array(byte[] Data, byte Value)
        {
            return AddByteArray(Data, new byte[] { Value });
        }

        public byte[] GetSegmentFromByteArray(byte[] Data, int Offset, int Count)
        {
            byte[] Segment = new byte[Count];
            Array.Copy(Data, Offset, Segment, 0, Count);
            return Segment;
        }

        /// <summary>
        /// Tells whether both segments hold the same bytes; false when either array is too short
        /// for its segment.
        /// </summary>
        public bool CompareArraysSegments(byte[] First, int FirstOffset, byte[] Second, int SecondOffset, int Count)
        {
            if (First == null || Second == null || First.Length < FirstOffset + Count || Second.Length < SecondOffset + Count)
            {
                return false;
            }
            for (int i = 0; i < Count; i++)
            {
                if (First[FirstOffset + i] != Second[SecondOffset + i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True when the version Have, e.g. "1.47", is at least Need; the parts between the dots
        /// are compared as numbers from the left.
        /// </summary>
        public bool CompareVersionNumber(string Have, string Need)
        {
            string[] HaveParts = Have.Split('.');
            string[] NeedParts = Need.Split('.');
            for (int i = 0; i < Math.Max(HaveParts.Length, NeedParts.Length); i++)
            {
                int HavePart = i < HaveParts.Length ? int.Parse(HaveParts[i]) : 0;
                int NeedPart = i < NeedParts.Length ? int.Parse(NeedParts[i]) : 0;
                if (HavePart != NeedPart)
                {
                    return HavePart > NeedPart;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads BitCount bits from StartBit, most significant bit first, as one unsigned number
        /// and writes it in Radix with uppercase digits, zero-padded to MinDigits and cut to the
        /// last MaxDigits.
        /// </summary>
        public string ConvertBinaryToString(byte[] Data, int StartBit, int BitCount, int Radix, int MinDigits, int MaxDigits)
        {
            // Digits of the number so far, least significant first.
            List<int> Digits = new List<int> { 0 };
            for (int Bit = StartBit; Bit < StartBit + BitCount; Bit++)
            {
                int Carry = (Data[Bit / 8] >> (7 - Bit % 8)) & 1;
                for (int i = 0; i < Digits.Count; i++)
                {
                    int Value = Digits[i] * 2 + Carry;
                    Digits[i] = Value % Radix;
                    Carry = Value / Radix;
                }
                if (Carry > 0)
                {
                    Digits.Add(Carry);
                }
            }

            StringBuilder Text = new StringBuilder();
            for (int i = Digits.Count - 1; i >= 0; i--)
            {
                Text.Append("0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ"[Digits[i]]);
            }
            string Result = Text.ToString().TrimStart('0').PadLeft(MinDigits, '0');
            if (Result.Length > MaxDigits)
            {
                Result = Result.Substring(Result.Length - MaxDigits);
            }
            return Result;
        }

        /// <summary>
        /// Gives the PortIndex-th reader port that exists, or "" when there is none. The
        /// candidates are the ';'-separated names in the setting READER_PORTS, else the
        /// /dev/ttyACM* devices that a USB CDC reader gets on Linux.
        /// </summary>
        public string GetTWNPortName(int PortType, int PortIndex)
        {
            string Setting = Environment.GetEnvironmentVariable("READER_PORTS");
            List<string> Candidates = new List<string>();
            if (Setting != null)
            {
                Candidates.AddRange(Setting.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            }
            else if (Directory.Exists("/dev"))
            {
                Candidates.AddRange(Directory.GetFiles("/dev", "ttyACM*"));
                Candidates.Sort();
            }

            List<string> Ports = Candidates.FindAll(File.Exists);
            if (PortIndex < Ports.Count)
            {
                return Ports[PortIndex];
            }
            return "";
        }
    }
}
