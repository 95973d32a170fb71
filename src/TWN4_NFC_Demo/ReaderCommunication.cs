/*
 * Drives a TWN4 reader from a polling loop: ThreadPollingDevice repeats while Run is true,
 * connecting through InitializeReader on port index 0 or else 1, setting the tag types from ReadLF
 * and ReadHF, and running one routine chosen by action: SNEP send, SNEP receive or plain tag-ID
 * reading. Received NDEF messages land in GlobalNDEFMessage, are shown in detail in one list box
 * and loaded into the combo box; found tag IDs go to another list box. The GUI changes behaviour
 * through the DoUpdate setters, whose fields the loop reads on its next pass. oldUID stops repeat
 * reports of one tag, and myTimer clears it once the tag has been absent for 2 s. Control updates
 * go through Invoke helpers because the loop and the timer may run off the UI thread.
 */
using System;
using System.Text;
using System.IO.Ports;
using System.Windows.Forms;
using Dallatix;
using TWN4;
using TagBase;
using System.Threading;
using System.Timers;
using NFC.NDEFMessage;
using System.Collections.Concurrent;

namespace TWN4_NFC_Demo
{
    class ReaderCommunication
    {
        /// <summary>
        /// One serial port object, handed to the Reader; reconnects within the loop reuse it.
        /// </summary>
        SerialPort comTWN4 = new SerialPort();

        public System.Timers.Timer myTimer;

        /// <summary>
        /// Loop condition of ThreadPollingDevice, read once per pass; setting it false ends the
        /// loop after the current pass, which then deinitializes the reader.
        /// </summary>
        public bool Run;
        
        public ListBox lbTagID;

        public ListBox lbReadNDEF;

        /// <summary>
        /// Receives only the tag-found lines, in lbTagID, apart from the general Logger passed to
        /// the polling loop.
        /// </summary>
        ListBoxLogger TagInfo;

        /// <summary>
        /// Detailed view of the last received NDEF message in lbReadNDEF; DoUpdateReadNDEF clears
        /// and rewrites it for each message.
        /// </summary>
        ListBoxLogger ShowReceivedNDEFExtend;

        /// <summary>
        /// Chooses the poll routine: 0 and 1 send, 2 receives, 3 only reads tag IDs; any other
        /// value makes a pass do nothing after SetTagType.
        /// </summary>
        int action;

        /// <summary>
        /// Last received message; each ReceiveNDEFMessage call replaces it through its out
        /// parameter, and the combo box and detail view read it from here.
        /// </summary>
        public NDEFRecords GlobalNDEFMessage;

        /// <summary>
        /// Message sent by SendingMessage; an empty NDEFRecords until DoUpdateNDEFMessage replaces
        /// it.
        /// </summary>
        public NDEFRecords GlobalSendNDEFMessage;

        public ComboBox cbNDEFRecord;

        /// <summary>
        /// Default HF argument for SetTagType; DoUpdateHF switches between this value and four 0xFF
        /// bytes, and DoUpdateLF switches ReadLF between zeros and four 0xFF bytes.
        /// </summary>
        public byte[] ReadHF = new byte[]{0x80,0x00,0x00,0x00};

        public byte[] ReadLF = new byte[4];

        /// <summary>
        /// Hex UID of the last reported tag; null means none, which makes the next connected pass
        /// reset GPIO 1 and 2 and lets any tag be reported as new.
        /// </summary>
        string oldUID;

        // Guards oldUID and the timer between the polling thread and the timer's pool thread.
        readonly object timerLock = new object();

        /// <summary>
        /// When oldUID's tag was last detected; myTimer_Tick compares against it to ignore ticks
        /// that fire after a fresh sighting.
        /// </summary>
        DateTime lastSeen;

        /// <summary>
        /// Reader created by the running loop, kept so DiconnectReader can reach it from outside;
        /// null until ThreadPollingDevice starts.
        /// </summary>
        Reader oldRFIDReader;
        
        public ReaderCommunication(ListBox lbTagID, ListBox lbReadNDEF, NDEFRecords NDEFMessage, ComboBox cbNDEFRecord)
        {
            this.lbTagID = lbTagID;

            this.lbReadNDEF = lbReadNDEF;

            this.cbNDEFRecord = cbNDEFRecord;

            this.TagInfo = new ListBoxLogger(this.lbTagID);
            
            this.ShowReceivedNDEFExtend = new ListBoxLogger(this.lbReadNDEF);
            
            this.GlobalNDEFMessage = NDEFMessage;

            this.GlobalSendNDEFMessage = new NDEFRecords();

            // 2000 ms: a tag must go unseen this long before oldUID is cleared and the same tag
            // counts as new again.
            myTimer = new System.Timers.Timer(2000);

            myTimer.Elapsed += new System.Timers.ElapsedEventHandler(myTimer_Tick);

            // Enabling and then stopping leaves the timer idle; only ReadID starts it. AutoReset
            // keeps its default, so once started the timer keeps firing until the tick stops it.
            myTimer.Enabled = true;

            myTimer.Stop();
        }

        void myTimer_Tick(object sender, System.EventArgs e)
        {
            // Forgets the last tag; the next poll then resets the LEDs and logs any tag as new. A
            // tick raised before the tag was seen again is late and changes nothing.
            lock (timerLock)
            {
                // With the 2000 ms interval, a tag seen 1500 ms ago gives a difference under 2000,
                // so the tick returns and the timer runs on for another check.
                if (DateTime.Now - lastSeen < TimeSpan.FromMilliseconds(myTimer.Interval))
                {
                    return;
                }
                oldUID = null;
                myTimer.Stop();
            }
        }

        /// <summary>
        /// Each pass makes sure the reader is connected, trying port index 0 and, if that throws,
        /// index 1, then runs one poll routine. Every exception is caught inside the loop, so an
        /// absent or unplugged reader produces log lines and the loop keeps retrying.
        /// </summary>
        public void ThreadPollingDevice(ListBoxLogger Logger)
        {
            Reader RFIDReader = new Reader(comTWN4);
            
            oldRFIDReader = RFIDReader;

            string ThisErrorMessage = null;

            string LastErrorMessage = null;

            // Checks both port indexes once at start, for the log message only; the loop still
            // tries to connect on every pass.
            if (!RFIDReader.ReaderFound(0) && !RFIDReader.ReaderFound(1))
            {
                Logger.WriteLine("No TWN4 found");
            }

            while (Run)
            {
                try
                {
                    //Trying to connect TWN4
                    InitializeReader(RFIDReader, Logger, 0, LastErrorMessage, out ThisErrorMessage);

                    // Keeping the previous message lets InitializeReader and the handler below log
                    // a given connect error once rather than on every pass.
                    LastErrorMessage = ThisErrorMessage;
                }
                catch
                {
                    try
                    {
                        InitializeReader(RFIDReader, Logger, 1, LastErrorMessage, out ThisErrorMessage);

                        LastErrorMessage = ThisErrorMessage;
                    }

                    catch
                    {
                        //Error only once
                        if (ThisErrorMessage != null && LastErrorMessage != ThisErrorMessage)
                        {
                            LastErrorMessage = ThisErrorMessage;

                            Logger.WriteLine("TWN4 not found");
                        }

                        try
                        {
                            // Drops a half-open connection so that the next pass's
                            // isReaderConnected check fails and a fresh connect is tried; errors
                            // from disconnecting are ignored.
                            RFIDReader.DisconnectReader();
                        }
                        catch
                        {
                        }
                    }
                }

                try
                {
                    //Polling Device
                    if (RFIDReader.isReaderConnected() && ThisErrorMessage.StartsWith("TWN4 connected"))
                    {
                        // With no tag remembered, sets the idle pattern, GPIO 1 cleared and GPIO 2
                        // set, the same one SendingMessage and ReceivingMessage restore after a
                        // session.
                        if (oldUID == null)
                        {
                            RFIDReader.ClearGPIO(1);

                            RFIDReader.SetGPIO(2);
                        }

                        //Setting Tag type to search for
                        RFIDReader.SetTagType(this.ReadLF, this.ReadHF);

                        // Actions 0 and 1 run the same routine.
                        switch (this.action)
                        {
                            case 0:
                                SendingMessage(RFIDReader, Logger);				// sending message	
                                break;

                            case 1:
                                SendingMessage(RFIDReader, Logger);				// sending message & readout ID tag	
                                break;

                            case 2:
                                ReceivingMessage(RFIDReader, Logger);				// receiveing message
                                break;

                            case 3:
                                ReadTags(RFIDReader, Logger);						// action polling ID tags
                                break;
                        }
                    }
                }
                catch
                {
                    try
                    {
                        // Any exception from a poll routine is treated as a lost reader: it is
                        // logged and the connection dropped, so the next pass reconnects.
                        Logger.WriteLine("TWN4 disconnected");

                        RFIDReader.DisconnectReader();
                    }
                    catch
                    {
                    }
                }
            }

            try
            {
                // Runs once after Run turns false; exceptions are swallowed so the method returns
                // normally.
                DeInitializeReader(RFIDReader);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Searches once for a tag. For tag type 0x87 it runs a SNEP session: it waits up to 500 ms
        /// for the connection state to reach 2, sends GlobalSendNDEFMessage, then keeps checking
        /// for replies while the state stays above 1. Any other tag type goes to ReadID, so ID tags
        /// still show up in send mode.
        /// </summary>
        public void SendingMessage(Reader RFIDReader, ListBoxLogger Logger)
        {
            byte TagType;
            byte UIDBitCount;
            byte[] ID;

            if(RFIDReader.SearchTAG(out TagType, out UIDBitCount, out ID))
            {
                if (TagType == 0x87)    // 7 HE plus ID tag found
                {
                    Logger.WriteLine("NFC device found");

                    RFIDReader.ClearGPIO(2);

                    RFIDReader.BlinkGPIO(0x01, new byte[] { 0xf4, 0x01 }, new byte[] { 0xf4, 0x01 });

                    DateTime t = DateTime.Now;
                    // Busy-waits without sleeping; on timeout it returns with no log line, and the
                    // GPIO changes above stay as they are.
                    while (RFIDReader.SNEP_GetConnectionState() < 0x02)
                    {
                        if ((DateTime.Now - t) > (new TimeSpan(0, 0, 0, 0, 500)))
                        {
                            return;
                        }

                    }

                    // Written without a line break so "failed" or "successful" completes the same
                    // list box line.
                    Logger.Write("Sending NDEF message: ");

                    // A failed send returns before the disconnect wait and the GPIO reset at the
                    // end.
                    if (!RFIDReader.SendNDEFMessage(GlobalSendNDEFMessage,Logger))   // sending NDEF message & checking ACK
                    {
                        Logger.WriteLine("failed");
                        return;
                    }
                    RFIDReader.Beep(100, new byte[] { 0x60, 0x09 }, new byte[] { 0x32, 0x00 }, new byte[] { 0x32, 0x00 });	// sounds KG KG		
                    Logger.WriteLine("successful");

                    Logger.Write("NFC device connected");

                    // Each pass appends a dot to the "NFC device connected" line, so that line
                    // grows while the peer stays connected; NewLine below closes it.
                    while (RFIDReader.SNEP_GetConnectionState() > 0x01)
                    {
                        ReceiveMessageAfterSend(RFIDReader, Logger);
                        Logger.Write(".");
                    }
                    Logger.NewLine();
                    Logger.WriteLine("NFC device disconnected");

                    RFIDReader.SetGPIO(2);	// LED2 = gruen und signalisiert connected to the other device
                    RFIDReader.ClearGPIO(1);
                }
                else
                {
                    ReadID(RFIDReader, Logger, UIDBitCount, ID, TagType);
                }
            }
        }

        /// <summary>
        /// Checks for a pending message; if there is one, it ends the current dot line, stores the
        /// parsed message in GlobalNDEFMessage and hex-dumps the raw bytes to Logger, eight per
        /// row. Unlike ReceivingMessage it does not refresh the combo box or the detail view, and
        /// the length from TestMessage is not used.
        /// </summary>
        public void ReceiveMessageAfterSend(Reader RFIDReader, ListBoxLogger Logger)
        {
            int L;
            if (!RFIDReader.TestMessage(out L))
            {
                return;
            }
            Logger.NewLine();

            byte[] M;
            if (!RFIDReader.ReceiveNDEFMessage(out GlobalNDEFMessage,out M ,Logger))
            {
                return;
            }

            WriteByteArray(M, 8, Logger);
        }

        /// <summary>
        /// Same search and SNEP wait as SendingMessage, but it logs the connection before waiting
        /// and logs the disconnect on timeout. The do-while tries at least one receive once
        /// connected, then repeats while the state stays above 1.
        /// </summary>
        public void ReceivingMessage(Reader RFIDReader, ListBoxLogger Logger)
        {
            byte TagType;
            byte UIDBitCount;
            byte[] ID;

            if (RFIDReader.SearchTAG(out TagType, out UIDBitCount, out ID))
            {
                if (TagType == 0x87)	// 7 HE plus ID tag found
                {
                    Logger.WriteLine("NFC device found");

                    RFIDReader.ClearGPIO(2);

                    RFIDReader.BlinkGPIO(0x01, new byte[] { 0xf4, 0x01 }, new byte[] { 0xf4, 0x01 });

                    Logger.Write("NFC device connected");

                    DateTime t = DateTime.Now;
                    while (RFIDReader.SNEP_GetConnectionState() < 0x02)
                    {
                        if ((DateTime.Now - t) > (new TimeSpan(0, 0, 0, 0, 500)))
                        {
                            Logger.NewLine();
                            Logger.WriteLine("NFC device disconnected");
                            return;
                        }

                    }

                    do
                    {
                        byte[] MessageData;

                        //Message received
                        if (RFIDReader.ReceiveNDEFMessage(out GlobalNDEFMessage, out MessageData, Logger))
                        {
                            RFIDReader.Beep(100, new byte[] { 0x60, 0x09 }, new byte[] { 0x32, 0x00 }, new byte[] { 0x32, 0x00 });	// sounds KG KG		
                            // This and the combo box update both read GlobalNDEFMessage, which the
                            // receive call has just replaced, so they must follow it; MessageData
                            // supplies the raw dump.
                            DoUpdateReadNDEF(MessageData, ShowReceivedNDEFExtend);						// display the new NDEF message
                            Logger.NewLine();
                            Logger.WriteLine("NDEF message received");

                            DoUpdateReceivedRecordsComboBox();
                            // Restarts the status line so the dots that follow belong to it.
                            Logger.Write("NFC device connected");

                        }
                        Logger.Write(".");

                    } while (RFIDReader.SNEP_GetConnectionState() > 0x01);
                    Logger.NewLine();
                    Logger.WriteLine("NFC device disconnected");

                    RFIDReader.SetGPIO(2);
                    RFIDReader.ClearGPIO(1);
                }
                else
                {
                    ReadID(RFIDReader, Logger, UIDBitCount, ID, TagType);
                }
            }
        }

        /// <summary>
        /// Used by action 3: reports any found tag through ReadID without checking its type, so a
        /// type 0x87 device is also reported as a tag.
        /// </summary>
        public void ReadTags(Reader RFIDReader, ListBoxLogger Logger)
        {
            byte TagType;
            byte UIDBitCount;
            byte[] UID;

            if (RFIDReader.SearchTAG(out TagType, out UIDBitCount, out UID))
            {
                ReadID(RFIDReader, Logger, UIDBitCount, UID, TagType);
            }
        }

        public void ReadID(Reader RFIDReader, ListBoxLogger Logger, byte IDBitCount, byte[] ID, byte TagType)
        {
            ReaderTools T = new ReaderTools();
            string TagDevice = null;

            // (IDBitCount + 7) / 8 * 2 rounds the bit count up to whole bytes and doubles it, two
            // hex digits per byte: 56 bits give 14, 12 bits give 4.
            string UIDHexString = T.ConvertBinaryToString(ID, 0, IDBitCount, 16, (IDBitCount + 7) / 8 * 2, 32);

            // A different UID is reported once; the same UID again only refreshes lastSeen and
            // restarts the timer, so oldUID is cleared only after 2 s without a sighting.
            if (oldUID != UIDHexString)
            {
                RFIDReader.Beep(100, new byte[] { 0x60, 0x09 }, new byte[] { 0x32, 0x00 }, new byte[] { 0x32, 0x00 });

                TTagBase TagBase = new TTagBase();
		        // Every entry is checked and the last matching TypeID wins; with no match
		        // TagDevice stays null and the log line shows an empty type.
		        foreach (TTagDesc TagDesc in TagBase)
		        {
			        if (TagDesc.TypeID == TagType)
			        {
				        TagDevice = TagDesc.ToString();
			        }
		        }

                RFIDReader.BlinkGPIO(0x01, new byte[] { 0xf4, 0x01 }, new byte[] { 0xf4, 0x01 });

                RFIDReader.ClearGPIO(2);	// LED2 = gruen und signalisiert connected to the other device

                // oldUID and lastSeen are set together under the lock, so a tick never sees the
                // new UID with an old timestamp.
                lock (timerLock)
                {
                    oldUID = UIDHexString;
                    lastSeen = DateTime.Now;
                }

                Logger.WriteLine("Tag found; ID: " + UIDHexString + "; Type:" + TagDevice);

                TagInfo.WriteLine("Tag found; ID: " + UIDHexString + "; Type:" + TagDevice);

                myTimer.Start();
            }
            else
            {
                lock (timerLock)
                {
                    lastSeen = DateTime.Now;
                    // Stop then Start restarts the 2000 ms countdown; Start alone on a running
                    // timer would leave its schedule unchanged.
                    myTimer.Stop();
                    myTimer.Start();
                }
            }
        }

        /// <summary>
        /// Sets ErrorMessage to "TWN4 connected" first, so an already connected reader reports that
        /// and the loop polls. On a fresh connect it sets GPIO 2, beeps twice and starts SNEP;
        /// success logs the connect message, failure turns the result into "failed" so this pass
        /// skips polling. The reader stays connected after a SNEP failure, so the next pass reports
        /// "TWN4 connected" without calling SNEP_Init again.
        /// </summary>
        public void InitializeReader(Reader RFIDReader, ListBoxLogger Logger, int PortIndex, string LastErrorMessage, out string ErrorMessage)
        {
            ErrorMessage = "TWN4 connected";

            if (!RFIDReader.isReaderConnected())
            {
                if (RFIDReader.ConnectTWN4(out ErrorMessage, PortIndex))
                {
                    RFIDReader.SetGPIO(2);// LED2 = gruen und signalisiert connected to the other device

                    RFIDReader.Beep(100, new byte[] { 0x09, 0x08 }, new byte[] { 0x32, 0x00 }, new byte[] { 0x32, 0x00 });	// sounds 1Kilo 2Kilo 
                    RFIDReader.Beep(100, new byte[] { 0x60, 0x09 }, new byte[] { 0x32, 0x00 }, new byte[] { 0x32, 0x00 });	// sounds KG KG

                    if (RFIDReader.SNEP_Init())
                    {
                        Logger.WriteLine(ErrorMessage);
                        Logger.WriteLine("Initialize SNEP connection: successful");
                    }
                    else
                    {
                        ErrorMessage = "failed";
                    }
                }
                else
                {
                    // Logs a connect error only if it differs from the one logged on the previous
                    // pass, so an absent reader is reported once. The long firmware message is
                    // split over two log lines.
                    if (ErrorMessage != null && LastErrorMessage != ErrorMessage)
                    {
                        if (ErrorMessage == "Please use at least TWN4 MIFARE NFC with CDC firmware V1.47 and Simple Protocol V1.02, e.g. TWN4_Cx147_PRS102_CDC_Simple_Protocol.bix")
                        {
                            Logger.WriteLine("Please use at least TWN4 MIFARE NFC with CDC firmware V1.47 and ");
                            Logger.WriteLine("Simple Protocol V1.02, e.g. TWN4_Cx147_PRS102_CDC_Simple_Protocol.bix");
                        }
                        else
                        {
                            Logger.WriteLine(ErrorMessage);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Acts only on a connected reader: clears GPIO 1 and 2, plays the two beeps of
        /// InitializeReader in reverse order, then disconnects.
        /// </summary>
        public void DeInitializeReader(Reader RFIDReader)
        {
            if (RFIDReader.isReaderConnected())
            {
                RFIDReader.ClearGPIO(1);	// LED1 = rot

                RFIDReader.ClearGPIO(2);	// LED2 = gruen und signalisiert connected to the other device

                RFIDReader.Beep(100, new byte[] { 0x60, 0x09 }, new byte[] { 0x32, 0x00 }, new byte[] { 0x32, 0x00 });	// sounds 2Kilo 1Kilo 

                RFIDReader.Beep(100, new byte[] { 0x09, 0x08 }, new byte[] { 0x32, 0x00 }, new byte[] { 0x32, 0x00 });	// sounds 1Kilo 2Kilo 

                RFIDReader.DisconnectReader();

            }
        }

        /// <summary>
        /// Lets code outside the loop release the reader that the loop created.
        /// </summary>
        public void DiconnectReader()
        {
            DeInitializeReader(oldRFIDReader);
        }



        /// <summary>
        /// The three combo box helpers use the same Invoke pattern as ThreadSaveListBox, re-running
        /// themselves on the UI thread.
        /// </summary>
        public void ClearComboBox()
        {
            if (cbNDEFRecord.InvokeRequired)
            {
                // Create a delegate to pass this
                cbNDEFRecord.Invoke(new Action(() => ClearComboBox()));
                return;
            }
            cbNDEFRecord.Items.Clear();
        }

        /// <summary>
        /// Items are Record objects; the combo box shows their ToString text.
        /// </summary>
        public void AddComboBoxItem(Record TR)
        {
            if (cbNDEFRecord.InvokeRequired)
            {
                // Create a delegate to pass this
                cbNDEFRecord.Invoke(new Action<Record>((R) => AddComboBoxItem(R)), TR);
                return;
            }
            cbNDEFRecord.Items.Add(TR);
        }

        public void SelectIndex(int index)
        {
            if (cbNDEFRecord.InvokeRequired)
            {
                // Create a delegate to pass this
                cbNDEFRecord.Invoke(new Action<int>((R) => SelectIndex(R)), index);
                return;
            }
            cbNDEFRecord.SelectedIndex = index;
        }

        /// <summary>
        /// Replaces the array instead of editing it, so the loop's next SetTagType call gets either
        /// the old or the new four bytes, never a mix.
        /// </summary>
        public void DoUpdateLF(bool LF)
        {
            if (LF)
            {
                this.ReadLF = new byte[] {0xff,0xff,0xff,0xff};
            }
            else
            {
                this.ReadLF = new byte[4];    // prepare LF Arg
            }
        }

        public void DoUpdateHF(bool HF)
        {
            if (HF)
            {
                this.ReadHF = new byte[] {0xff,0xff,0xff,0xff};
            }
            else
            {
                // Turning HF off restores the field's initial value, not zeros as for LF.
                this.ReadHF = new byte[] {0x80,0x00,0x00,0x00};     // prepare HF Arg
            }
        }

        public void DoUpdateAction(int action)
        {
            this.action = action;
        }

        /// <summary>
        /// Only stops the loop when set false; setting it true does not start ThreadPollingDevice.
        /// </summary>
        public void DoUpdateRun(bool Run)
        {
            this.Run = Run;
        }
        /// <summary>
        /// Takes effect on the next send.
        /// </summary>
        public void DoUpdateNDEFMessage(NDEFRecords NDEFMessage)
        {
            this.GlobalSendNDEFMessage = NDEFMessage;
        }

        /// <summary>
        /// Refills the combo box from GlobalNDEFMessage in record order and selects the first
        /// record; each step goes through Invoke when called off the UI thread.
        /// </summary>
        public void DoUpdateReceivedRecordsComboBox()
        {
            ClearComboBox();                                                // clear combo box
                foreach (Record R in this.GlobalNDEFMessage)
                {
                    AddComboBoxItem(R);                                         // and load it with new huge NDEF records
                }

                SelectIndex(0);                                    // display first record;
        }

        /// <summary>
        /// Rewrites the detail view: a header with the raw size, one block per record (type, Type
        /// Name Format, a short-record note for payloads under 256 bytes, ID, URI fields, payload
        /// dump), then a hex dump of the whole raw message. The records come from
        /// GlobalNDEFMessage, not from parsing Message, so both must describe the same message.
        /// </summary>
        public void DoUpdateReadNDEF(byte[] Message, ListBoxLogger ShowReceivedNDEFExtend)
        {
            int Index = 1;
            int WindowSize = 8;
            int LineIndex = 0x00;

                ShowReceivedNDEFExtend.Clear();                 // Clear the record listview
                ShowReceivedNDEFExtend.WriteLine("NFC data set information");

                ShowReceivedNDEFExtend.WriteLine("Current message size: " + Message.Length + " bytes"); // write size of record to NDEF View 

                #region detailed record infos
                // detailed records data
                foreach (Record R in this.GlobalNDEFMessage)
                {
                    // A null or empty Type, ID or Payload counts as absent.
                    bool IsType = false;
                    bool IsID = false;
                    bool IsPayload = false;

                    if (R.Type != null)
                        IsType = R.Type.Length > 0;
                    if (R.ID != null)
                        IsID = R.ID.Length > 0;
                    if (R.Payload != null)
                        IsPayload = R.Payload.Length > 0;
                    ShowReceivedNDEFExtend.NewLine();

                    // frist type lines
                    if (IsType == true)
                    {
                        if (R.GetTypeString() == "U")
                            ShowReceivedNDEFExtend.WriteLine("Record #" + Index + ": URI record");
                        else
                            ShowReceivedNDEFExtend.WriteLine("Record #" + Index + ": " + R.GetTypeString() + " record");
                    }
                    else
                        ShowReceivedNDEFExtend.WriteLine("Record #" + Index + ": no type present");

                    // printing Type Name Format			
                    ShowReceivedNDEFExtend.WriteLine("Type Name Format: " + R.GetTypeNameFormat());

                    // checking for short record
                    if (IsPayload == true && R.GetPayloadLenght() < 256)
                        ShowReceivedNDEFExtend.WriteLine("Short Record");

                    // checking for ID
                    if (IsID == true)
                    {
                        ShowReceivedNDEFExtend.WriteLine("ID present");
                        ShowReceivedNDEFExtend.WriteLine("ID: " + R.GetIDString());
                    }


                    // display the records information	
                    if (IsType == true)
                    {
                        ShowReceivedNDEFExtend.WriteLine("type: " + R.GetTypeString());

                        // displaying URI
                        if (R.GetTypeString() == "U" && IsPayload == true)
                        {
                            ShowReceivedNDEFExtend.WriteLine("protocol field: " + R.GetURIType());
                            // The first payload byte is the prefix code shown as the protocol
                            // field, so only the remaining bytes are decoded as UTF-8; a 3-byte
                            // payload decodes bytes 1 and 2.
                            ShowReceivedNDEFExtend.WriteLine("URI field: " + System.Text.Encoding.UTF8.GetString(R.GetPayloadByte(), 1, R.GetPayloadLenght() - 1));
                        }

                    }
                    else
                    {
                        ShowReceivedNDEFExtend.WriteLine("type: null");
                    }

                    if (IsPayload == true)
                    {
                        ShowReceivedNDEFExtend.WriteLine("payload length: " + R.GetPayloadLenght());
                        ShowReceivedNDEFExtend.WriteLine("payload data:");
                        // WriteByteArray prints offsets only from its second row on, so the caller
                        // writes the first row's [00000000] prefix; LineIndex is always 0 here.
                        ShowReceivedNDEFExtend.Write("[" + LineIndex.ToString("x8") + "]" + "  ");
                        WriteByteArray(R.Payload, WindowSize, ShowReceivedNDEFExtend);
                    }
                    else
                    {
                        ShowReceivedNDEFExtend.WriteLine("payload length: null");
                        ShowReceivedNDEFExtend.WriteLine("payload data:");
                    }
                    // Record numbers start at 1.
                    Index++;
                }
                #endregion

                #region raw dump

                // now raw dump of the message	
                ShowReceivedNDEFExtend.NewLine();
                ShowReceivedNDEFExtend.WriteLine("NDEF message:");
                LineIndex = 0x00;
                ShowReceivedNDEFExtend.Write("[" + LineIndex.ToString("x8") + "]" + "  ");
                WriteByteArray(Message, WindowSize, ShowReceivedNDEFExtend);
                #endregion

        }

        /// <summary>
        /// Prints Data as rows of WindowSize hex bytes, each ended by its printable text between
        /// bars, and starts every later row with its 8-digit hex offset. Returns false only for
        /// null. With 10 bytes and WindowSize 8, at i = 8 the first row's text and "[00000008]" are
        /// written; after the loop 10 % 8 = 2, so six 3-space gaps and six spaces pad the short
        /// last row to line up with full rows.
        /// </summary>
        public bool WriteByteArray(byte[] Data, int WindowSize, ListBoxLogger Writer)
        {
            int i = 0;

            if (Data == null)
            {
                return false;
            }

            while (i < Data.Length)
            {
                if ((i % WindowSize) == 0 && (i / WindowSize) > 0)
                {
                    Writer.WriteLine("  |" + GetMyASCIIString(Data, i - WindowSize, WindowSize) + "|");
                    Writer.Write("[" + i.ToString("x8") + "]" + "  ");
                }

                Writer.Write(" " + Data[i].ToString("X2"));
                i++;
            }

            if ((i % WindowSize) != 0)
            {
                for (int j = 0; j < (WindowSize - i % WindowSize); j++)
                {
                    Writer.Write("   ");
                }
                Writer.Write("  |" + GetMyASCIIString(Data, i - i % WindowSize, i % WindowSize));

                for (int j = 0; j < (WindowSize - i % WindowSize); j++)
                {
                    Writer.Write(" ");
                }
                Writer.WriteLine("|");
            }
            else
            {
                Writer.WriteLine("  |" + GetMyASCIIString(Data, i - WindowSize, WindowSize) + "|");
            }

            return true;
        }

        /// <summary>
        /// Returns null if index + count runs past the end, and also for count 0. Bytes 0x22 to
        /// 0x7E appear as themselves; every other byte, space and '!' included, becomes '•',
        /// keeping one character per byte so the columns align.
        /// </summary>
        public string GetMyASCIIString(byte[] Data, int index, int count)
        {
            if ((index + count) > Data.Length)
            {
                return null;
            }
            string MyString = null;
            for (int i = 0; i < count; i++)
            {
                if ((Data[index + i] > Convert.ToByte('!')) && (Data[index + i] < Convert.ToByte((char)127)))
                {
                    // For these values a one-byte UTF-8 decode gives the same character as ASCII.
                    MyString = MyString + System.Text.Encoding.UTF8.GetString(Data, index + i, 1);
                }
                else
                {
                    MyString = MyString + '•'; //Unknown
                }
            }
            return MyString;
        }


    }
}
