/*
 * Drives a TWN4 reader over a serial port by exchanging one command line and one reply line per
 * call. Each command method builds a byte array from fixed command bytes plus parameters, sends it
 * through DoTXRX, and treats the call as successful only when the reply starts with the expected
 * status bytes. ConnectTWN4 has to run first, because it sets the port's speed, timeouts and "\r"
 * line terminator, opens the port and checks the firmware version text. SendNDEFMessage and
 * ReceiveNDEFMessage combine the SNEP_ commands into loops that move a message in fragments sized
 * by the reader. The only state shared between methods is ComPort.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using NFC.NDEFMessage;

namespace TWN4
{
    class Reader
    {
        /// <summary>
        /// Supplied by the caller; ConnectTWN4 configures it and sets its port name, and every
        /// command goes through it.
        /// </summary>
        private System.IO.Ports.SerialPort ComPort;

        public Reader(System.IO.Ports.SerialPort ComPort)
        {
            this.ComPort = ComPort;
        }

        /// <summary>
        /// Clears any stale input so the line read belongs to this command, writes the command in
        /// PRS text form, and converts the single reply line back to bytes. ReadLine throws a
        /// TimeoutException if no "\r"-terminated line arrives within the ReadTimeout set in
        /// ConnectTWN4.
        /// </summary>
        private byte[] DoTXRX(byte[] CMD)
        {
            ReaderTools ReaderTools = new ReaderTools();

            ComPort.DiscardInBuffer();
            ComPort.WriteLine(ReaderTools.GetPRSfromByteArray(CMD));
            return ReaderTools.GetByteArrayfromPRS(ComPort.ReadLine());
        }

        /// <summary>
        /// Checks only whether GetTWNPortName finds a port name for this index; the port is not
        /// opened.
        /// </summary>
        public bool ReaderFound(int PortIndex)
        {
            ReaderTools ReaderTools = new ReaderTools();
            if (ReaderTools.GetTWNPortName(0, PortIndex) != "")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// ErrorMessage starts as the firmware requirement text, so every false return after a port
        /// has been found reports it. It is null when no port was found and holds the version text
        /// on success.
        /// </summary>
        public bool ConnectTWN4(out string ErrorMessage, int PortIndex)
        {
            ErrorMessage = "Please use at least TWN4 MIFARE NFC with CDC firmware V1.47 and Simple Protocol V1.02, e.g. TWN4_Cx147_PRS102_CDC_Simple_Protocol.bix";

            ReaderTools ReaderTools = new ReaderTools();

            ComPort.BaudRate = 115200;
            ComPort.DataBits = 8;
            ComPort.StopBits = StopBits.One;
            ComPort.Parity = Parity.None;
            ComPort.ReadTimeout = 5000;
            ComPort.WriteTimeout = 5000;
            ComPort.NewLine = "\r";

            // When no port is found for this index, the method returns false before the port is
            // opened.
            if (ReaderTools.GetTWNPortName(0, PortIndex) == "")
            {
                ErrorMessage = null;
                return false;
            }

            ComPort.PortName = ReaderTools.GetTWNPortName(0, PortIndex);
            ComPort.Open();

            string Version;
            try
            {
                // GetVersion accepts at most 30 for MaxLen, so 30 asks for the longest version
                // text allowed.
                Version = GetVersionString(30);
            }
            catch
            {
                // A reader that does not answer in time must not leave the port open.
                ComPort.Close();
                throw;
            }

            // This also rejects the empty string that GetVersionString returns when the status
            // byte is not 0x00.
            if (Version.Length < 10)
            {
                ComPort.Close(); return false;
            }
            if ("TWN4" != Version.Substring(0, 4))
            {
                ComPort.Close(); return false;
            }

            // Because the do loop increments before the test, the search starts at index 1. It
            // stops at the first "PRS" or when i reaches Length-3. For a version text containing
            // "PRS1.02", the four characters after "PRS", "1.02", are compared with "1.02".
            int i = 0;
            do
            {
                i++;
            } while (Version.Substring(i, 3) != "PRS" && i < Version.Length - 3);
            // This is true both when no match was found and when "PRS" sits in the last three
            // characters, so there would be no number after it.
            if (i > Version.Length - 4)
            {
                ComPort.Close(); return false;
            }

            if (!ReaderTools.CompareVersionNumber(Version.Substring(i + 3, 4), "1.02"))
            {
                ComPort.Close(); return false;
            }

            // This search works like the "PRS" search, but looks for "CF" and checks the four
            // characters after it against "1.47".
            i = 0;
            do
            {
                i++;
            } while (Version.Substring(i, 2) != "CF" && i < Version.Length - 2);
            if (i > Version.Length - 3)
            {
                ComPort.Close(); return false;
            }

            if (!ReaderTools.CompareVersionNumber(Version.Substring(i + 2, 4), "1.47"))
            {
                ComPort.Close(); return false;
            }

            ErrorMessage = "TWN4 connected     FW: " + Version;

            // Both calls use GPIOConfigure's fixed 0x0000 parameter, and their results do not
            // affect the return value.
            GPIOConfigure(1);
            GPIOConfigure(2);

            return true;
        }

        public bool isReaderConnected()
        {
            return ComPort.IsOpen;
        }

        public void DisconnectReader()
        {
            ComPort.Close();
        }

        /// <summary>
        /// Sends 0x05 0x02 followed by the LF bytes and then the HF bytes, exactly as the caller
        /// gives them. Success means a first reply byte of 0x00.
        /// </summary>
        public bool SetTagType(byte[] LFTag, byte[] HFTag)
        {
            ReaderTools ReaderTools = new ReaderTools();

            byte[] CMD, Response;

            CMD = new byte[] { 0x05, 0x02 };

            CMD = ReaderTools.AddByteArray(CMD, LFTag);
            CMD = ReaderTools.AddByteArray(CMD, HFTag);

            Response = new byte[] { 0x00 };

            if (!ReaderTools.CompareArraysSegments(Response, 0, DoTXRX(CMD), 0, 1))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The reply is laid out as a status byte, four HF bytes (1-4) and four LF bytes (5-8).
        /// HFTag is cut out first, because LFTag still holds the whole reply until the next line.
        /// On failure LFTag keeps the raw reply and HFTag is null.
        /// </summary>
        public bool GetTagType(out byte[] LFTag, out byte[] HFTag)
        {
            ReaderTools ReaderTools = new ReaderTools();

            HFTag = null;

            byte[] CMD, Response;

            CMD = new byte[] { 0x05, 0x03 };

            Response = new byte[] { 0x00 };

            LFTag = DoTXRX(CMD);

            if (!ReaderTools.CompareArraysSegments(Response, 0, LFTag, 0, 1))
            {
                return false;
            }

            HFTag = ReaderTools.GetSegmentFromByteArray(LFTag, 1, 4);
            LFTag = ReaderTools.GetSegmentFromByteArray(LFTag, 5, 4);

            return true;
        }

        /// <summary>
        /// A match requires the reply to begin with 0x00, 0x01. Byte 2 becomes TagType, byte 3
        /// IDBitCount, and everything from byte 5 onward becomes ID; byte 4 is skipped.
        /// </summary>
        public bool SearchTAG(out byte TagType, out byte IDBitCount, out byte[] ID)
        {
            ReaderTools ReaderTools = new ReaderTools();

            byte[] CMD, Response;

            CMD = new byte[] { 0x05, 0x00, 0x10 };

            Response = new byte[] { 0x00, 0x01 };

            ID = DoTXRX(CMD);

            if (!ReaderTools.CompareArraysSegments(Response, 0, ID, 0, 2))
            {
                IDBitCount = 0;
                TagType = 0;
                ID = null;
                return false;
            }

            TagType = ID[2];
            IDBitCount = ID[3];
            ID = ReaderTools.GetSegmentFromByteArray(ID, 5, ID.Length - 5);

            return true;
        }

        public bool GetVersion(byte MaxLen, out byte[] Version)
        {
            ReaderTools ReaderTools = new ReaderTools();

            // Values above 30 are refused before anything is sent.
            if (MaxLen > 30)
            {
                Version = null;
                return false;
            }

            byte[] CMD, Response;

            CMD = new byte[] { 0x00, 0x04 };

            CMD = ReaderTools.AddByte2Array(CMD, MaxLen);

            Response = new byte[] { 0x00 };

            Version = DoTXRX(CMD);

            // When the status byte is wrong, Version still holds the raw reply rather than null.
            if (!ReaderTools.CompareArraysSegments(Response, 0, Version, 0, 1))
            {
                return false;
            }

            // Byte 1 gives the text length. For example, a reply 00 05 followed by five bytes
            // yields those five bytes.
            Version = ReaderTools.GetSegmentFromByteArray(Version, 2, Version[1]);

            return true;
        }

        public string GetVersionString(byte MaxLen)
        {
            byte[] Version;

            if (!GetVersion(MaxLen, out Version))
            {
                return "";
            }
            return Encoding.ASCII.GetString(Version);
        }
        
        /// <summary>
        /// Volume is clamped to 100. Frequency, OnTime and OffTime are appended unchanged, so the
        /// caller decides their byte layout.
        /// </summary>
        public bool Beep(byte Volume, byte[] Frequency, byte[] OnTime, byte[] OffTime)
        {
            ReaderTools ReaderTools = new ReaderTools();

            if (Volume > 100)
            {
                Volume = 100;
            }

            byte[] CMD, Response;

            CMD = new byte[] { 0x04, 0x07 };

            CMD = ReaderTools.AddByte2Array(CMD, Volume);
            CMD = ReaderTools.AddByteArray(CMD, Frequency);
            CMD = ReaderTools.AddByteArray(CMD, OnTime);
            CMD = ReaderTools.AddByteArray(CMD, OffTime);

            Response = new byte[] { 0x00 };

            if (!ReaderTools.CompareArraysSegments(Response, 0, DoTXRX(CMD), 0, 1))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// SetGPIO (0x04 0x02), ClearGPIO (0x04 0x03) and BlinkGPIO (0x04 0x05) all send the GPIO
        /// byte after the command and accept a first reply byte of 0x00.
        /// </summary>
        public bool SetGPIO(byte GPIO)
        {
            ReaderTools ReaderTools = new ReaderTools();

            byte[] CMD, Response;

            CMD = new byte[] { 0x04, 0x02 };

            CMD = ReaderTools.AddByte2Array(CMD, GPIO);

            Response = new byte[] { 0x00 };

            if (!ReaderTools.CompareArraysSegments(Response, 0, DoTXRX(CMD), 0, 1))
            {
                return false;
            }

            return true;
        }

        public bool ClearGPIO(byte GPIO)
        {
            ReaderTools ReaderTools = new ReaderTools();

            byte[] CMD, Response;

            CMD = new byte[] { 0x04, 0x03 };

            CMD = ReaderTools.AddByte2Array(CMD, GPIO);

            Response = new byte[] { 0x00 };

            if (!ReaderTools.CompareArraysSegments(Response, 0, DoTXRX(CMD), 0, 1))
            {
                return false;
            }

            return true;
        }

        public bool BlinkGPIO(byte GPIO, byte[] TimeHi, byte[] TimeLo)
        {
            ReaderTools ReaderTools = new ReaderTools();

            byte[] CMD, Response;

            CMD = new byte[] { 0x04, 0x05 };

            CMD = ReaderTools.AddByte2Array(CMD, GPIO);
            CMD = ReaderTools.AddByteArray(CMD, TimeHi);
            CMD = ReaderTools.AddByteArray(CMD, TimeLo);

            Response = new byte[] { 0x00 };

            if (!ReaderTools.CompareArraysSegments(Response, 0, DoTXRX(CMD), 0, 1))
            {
                return false;
            }

            return true;
        }

        public bool GPIOConfigure(byte GPIO)
        {
            ReaderTools ReaderTools = new ReaderTools();

            byte[] CMD, Response;

            CMD = new byte[] { 0x04, 0x00 };

            CMD = ReaderTools.AddByte2Array(CMD, GPIO);
            // BitConverter.GetBytes of a ushort gives two bytes, so the parameter after the GPIO
            // byte is 0x00 0x00.
            CMD = ReaderTools.AddByteArray(CMD, BitConverter.GetBytes(Convert.ToUInt16(0x00)));

            Response = new byte[] { 0x00 };

            if (!ReaderTools.CompareArraysSegments(Response, 0, DoTXRX(CMD), 0, 1))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The length goes out as four bytes in BitConverter's host byte order, which is
        /// little-endian on x86/x64. The reply must begin with 0x00, 0x01.
        /// </summary>
        public bool SNEP_BeginMessage(int MSGlen)
        {
            ReaderTools ReaderTools = new ReaderTools();

            byte[] CMD, Response;

            CMD = new byte[] { 0x18, 0x03 };

            CMD = ReaderTools.AddByteArray(CMD, BitConverter.GetBytes((UInt32)MSGlen));

            Response = new byte[] { 0x00, 0x01 };

            if (!ReaderTools.CompareArraysSegments(Response, 0, DoTXRX(CMD), 0, 2))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns byte 1 of the reply, or 0 when the status byte is not 0x00, so a failed call
        /// cannot be told apart from a state of 0.
        /// </summary>
        public byte SNEP_GetConnectionState()
        {
            ReaderTools ReaderTools = new ReaderTools();

            byte[] CMD, Response, Result;

            CMD = new byte[] { 0x18, 0x01 };

            Response = new byte[] { 0x00 };

            Result = DoTXRX(CMD);

            if (!ReaderTools.CompareArraysSegments(Response, 0, Result, 0, 1))
            {
                return 0;
            }

            return Result[1];
        }

        /// <summary>
        /// Direction 0 is used when sending and 1 when receiving. Reply bytes 1-2 are read as a
        /// ushort in host byte order.
        /// </summary>
        public bool GetFragmentByteCount(byte Direction, out int MaxFragmentSize)
        {
            ReaderTools ReaderTools = new ReaderTools();

            byte[] CMD, Response, Result;

            CMD = new byte[] { 0x18, 0x02 };

            CMD = ReaderTools.AddByte2Array(CMD, Direction);

            Response = new byte[] { 0x00 };

            Result = DoTXRX(CMD);

            if (!ReaderTools.CompareArraysSegments(Response, 0, Result, 0, 1))
            {
                MaxFragmentSize = 0;
                return false;
            }

            MaxFragmentSize = BitConverter.ToUInt16(ReaderTools.GetSegmentFromByteArray(Result, 1, 2), 0);
            
            return true;
        }

        public bool SNEP_Init()
        {
            ReaderTools ReaderTools = new ReaderTools();

            byte[] CMD, Response;

            CMD = new byte[] { 0x18, 0x00 };

            Response = new byte[] { 0x00, 0x01 };

            if (!ReaderTools.CompareArraysSegments(Response, 0, DoTXRX(CMD), 0, 2))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends 0x18 0x06 with a two-byte length. On a reply starting 0x00, 0x01, the first four
        /// bytes are dropped and the rest is returned as data.
        /// </summary>
        public bool ReceiveMessageFragment(ushort FragmentLen, out byte[] ReceivedMessage)
        {
            ReaderTools ReaderTools = new ReaderTools();

            byte[] CMD, Response;

            CMD = new byte[] { 0x18, 0x06 };

            CMD = ReaderTools.AddByteArray(CMD, BitConverter.GetBytes(FragmentLen));

            Response = new byte[] { 0x00, 0x01 };

            ReceivedMessage = DoTXRX(CMD);

            if (!ReaderTools.CompareArraysSegments(Response, 0, ReceivedMessage, 0, 2))
            {
                ReceivedMessage = null;
                return false;
            }

            ReceivedMessage = ReaderTools.GetSegmentFromByteArray(ReceivedMessage, 4, ReceivedMessage.Length - 4);

            return true;
        }

        public bool SNEP_SendMessageFrag(byte[] Message)
        {
            ReaderTools ReaderTools = new ReaderTools();

            byte[] CMD, Response;

            CMD = new byte[] { 0x18, 0x04 };

            // Convert.ToUInt16 throws an OverflowException if the fragment is longer than 65535
            // bytes.
            CMD = ReaderTools.AddByteArray(CMD, BitConverter.GetBytes(Convert.ToUInt16(Message.Length)));

            CMD = ReaderTools.AddByteArray(CMD, Message);

            Response = new byte[] { 0x00, 0x01 };

            if (!ReaderTools.CompareArraysSegments(Response, 0, DoTXRX(CMD), 0, 2))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only the first two of the four bytes taken from reply offset 2 are read, so
        /// MessageLength never exceeds 65535.
        /// </summary>
        public bool TestMessage(out int MessageLength)
        {
            ReaderTools ReaderTools = new ReaderTools();

            byte[] CMD, Response, Result;

            CMD = new byte[] { 0x18, 0x05 };

            Response = new byte[] { 0x00, 0x01 };

            Result = DoTXRX(CMD);

            if (!ReaderTools.CompareArraysSegments(Response, 0, Result, 0, 2))
            {
                MessageLength = 0;
                return false;
            }

            MessageLength = BitConverter.ToUInt16(ReaderTools.GetSegmentFromByteArray(Result, 2, 4), 0);

            return true;
        }

        public bool SendNDEFMessage(NDEFRecords SendingMessage, Dallatix.ListBoxLogger Logger)
        {
            ReaderTools ReaderTools = new ReaderTools();
            // An empty message returns true without sending any command.
            byte[] Message = SendingMessage.GetBytes(SendingMessage);

            if (Message.Length == 0)
            {
                return true;
            }

            if (!SNEP_BeginMessage(Message.Length))
            {
                return false;
            }

            int RemainingBytes = Message.Length;
            int SentBytes = 0;
            while (SentBytes < Message.Length)
            {
                // A connection state of 0x01 aborts the send.
                if (SNEP_GetConnectionState() == 0x01)
                {
                    Logger.WriteLine("Sending message failed");
                    return false;
                }

                int FragLen;
                if (!GetFragmentByteCount(0, out FragLen))
                {
                    Logger.WriteLine("Sending message failed");
                    return false;
                }

                // A fragment count of 0 makes the loop poll the state and fragment count again
                // straight away, with no delay.
                if (FragLen == 0) continue;

                // Each fragment is capped at the bytes still left. For example, 300 bytes with a
                // fragment size of 128 go out as 128, 128 and then 44.
                int MessageFragment = FragLen;
                if (MessageFragment > RemainingBytes) MessageFragment = RemainingBytes;

                Logger.Write("TX " + MessageFragment.ToString() + " Bytes: ");
                if (!SNEP_SendMessageFrag(ReaderTools.GetSegmentFromByteArray(Message, SentBytes, MessageFragment)))
                {
                    return false;
                }
                SentBytes += MessageFragment;
                RemainingBytes -= MessageFragment;
                Logger.WriteLine("OK, " + RemainingBytes.ToString() + " Bytes remaining");
            }

            return true;
        }

        public bool ReceiveNDEFMessage(out NDEFRecords ReceivingMessage, out byte[] ReceivedMessage, Dallatix.ListBoxLogger Logger)
        {
            NDEFRecords NDEF = new NDEFRecords();
            ReaderTools ReaderTools = new ReaderTools();

            int RemainingBytes;
            byte[] ReceivedMessageFragment = null;

            ReceivedMessage = null;
            ReceivingMessage = null;

            // TestMessage supplies the total length; nothing is read if it fails.
            if (!TestMessage(out RemainingBytes))
            {
                return false;
            }
            Logger.NewLine();

            do
            {
                int MessageFragment = 0;
                // Keeps polling until the state is at least 0x02 and the reader reports a nonzero
                // fragment count. Any state below 0x02 ends the receive.
                do
                {
                    if (SNEP_GetConnectionState() < 0x02)
                    {
                        Logger.WriteLine("Receiving message failed");
                        return false;
                    }

                    if (!GetFragmentByteCount(1, out MessageFragment))
                    {
                        Logger.WriteLine("Receiving message failed");
                        return false;
                    }

                } while (MessageFragment == 0);

                Logger.Write("TX " + MessageFragment.ToString() + " Bytes: ");
                if (!ReceiveMessageFragment(Convert.ToUInt16(MessageFragment), out ReceivedMessageFragment))
                {
                    Logger.WriteLine("Receiving message failed");
                    return false;
                }
                // Fragments are appended in arrival order onto ReceivedMessage, which starts as
                // null.
                ReceivedMessage = ReaderTools.AddByteArray(ReceivedMessage, ReceivedMessageFragment);
                // Counts down by the size the reader announced, not by the length of the data
                // returned. Because this is a do-while loop, a total of 0 still reads one
                // fragment.
                RemainingBytes -= MessageFragment;
                Logger.WriteLine("OK, " + RemainingBytes.ToString() + " Bytes remaining");

            } while (RemainingBytes > 0);

            // The joined bytes are parsed into records only after every fragment has arrived.
            ReceivingMessage = NDEF.GetMessage(ReceivedMessage);

            Logger.Write("Device connected");

            return true;
        }
    }
}
