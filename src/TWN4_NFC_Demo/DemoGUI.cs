/*
 * Runs a WinForms front end that builds NDEF records from user input, hands them to a
 * reader-communication object, and shows the records and tag IDs that object reports back. A
 * background thread started on load runs the reader polling loop, while the UI thread only pushes
 * state into it through DoUpdate* calls: the active tab, the HF/LF read flags and the NDEF message
 * to send. The URI tab keeps a one-record message in URIMessage, and the NDEF tab edits the
 * multi-record SendMessage through the cbRecordNumber combo box. Edit, add and delete depend on
 * each record's count matching its position in SendMessage.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
 
using TWN4;

namespace TWN4_NFC_Demo
{
    //############################################
    //## Basic Funktions, Build Window          ##
    //############################################
    public partial class DemoGUI : Form
    {
        #region GlobalElements
        private ReaderCommunication ReaderComm;
        private Dallatix.ListBoxLogger Logger;
        private NFC.NDEFMessage.NDEFRecords URIMessage;
        private NFC.NDEFMessage.NDEFRecords SendMessage;
        private NFC.NDEFMessage.NDEFRecords GlobalNDEFMessage;
        private Thread tPollingDevice;
        #endregion

        #region BasicFunctions

        public DemoGUI()
        {
            InitializeComponent();
            // InitializeComponent must run first, because the reader object and the logger are
            // given list boxes and the read combo box that it creates.
            this.ReaderComm = new ReaderCommunication(lbTagIDs, lbReadNDEF, GlobalNDEFMessage, cbRecordNumberRead);
            this.Logger = new Dallatix.ListBoxLogger(lbLogBox);
        }

        private void DemoGUI_Load(object sender, EventArgs e)
        {
            ReaderTools rtct = new ReaderTools();
            initBoxes();

            //Erzeugen NDEF-Liste mit der zu sendenden NDEF-Nachricht
            URIMessage = new NFC.NDEFMessage.NDEFRecords();
            // Default URI text; the click handler below turns it into the first URI record.
            txtNewURIMessage.Text = "nfc-demo.example";
            // initBoxes must run first, because the click handler casts cbNewURIType.SelectedItem
            // and reads its Token. URIMessage must also exist before this call, because the
            // handler adds to it.
            btnChangeURIMessage_Click(btnChangeURIMessage, EventArgs.Empty);

            // Seed record: TNF 1 and the same one-byte type as the URI tab's record. Its payload
            // is the prefix byte 1 followed by the UTF-8 text, and its count is 0, so it sits at
            // index 0.
            SendMessage = new NFC.NDEFMessage.NDEFRecords();
            SendMessage.Add(new NFC.NDEFMessage.Record(1, new byte[]{0x55}, null, rtct.AddByteArray(new byte[]{1}, Encoding.UTF8.GetBytes("nfc-demo.example")), 0));
            cbRecordNumber.Items.Clear();
            foreach (NFC.NDEFMessage.Record o in SendMessage)
            {
                cbRecordNumber.Items.Add(o);
            }
            // Selecting the last item fires cbRecordNumber_SelectedIndexChanged, which copies the
            // seed record into the edit fields.
            cbRecordNumber.SelectedIndex = cbRecordNumber.Items.Count - 1;
            // The seed record has a type and a payload, so both boxes end up checked and their
            // text fields enabled.
            cbType.Checked = true;
            cbPayload.Checked = true;


            //Startet den Thread, der das Gerät abfragt
            tPollingDevice = new Thread(() => ReaderComm.ThreadPollingDevice(Logger));
            // The run flag is switched on before the polling thread starts; FormClosing switches
            // it off again before stopping the same thread.
            ReaderComm.DoUpdateRun(true);
            tPollingDevice.Start();


            // The detailed read list starts hidden and is shown only through the extended-view
            // checkbox.
            lbReadNDEF.Visible = false;
        }

        private void DemoGUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            
            // Shutdown order: clear the run flag, give the loop half a second, abort and briefly
            // join the thread, then disconnect. Exceptions at each step are ignored so the form
            // can still close.
            ReaderComm.DoUpdateRun(false);
            Thread.Sleep(500);
            try
            {
                tPollingDevice.Abort();
                tPollingDevice.Join(500);
                try
                {
                    ReaderComm.DiconnectReader();
                }
                catch { }
            }
            catch { }
         }

        #endregion

        
        #region WindowActions

        //Action die beim Wechsel des Tabs ausgeführt wird
        //Notwendig um "hängen des Readers bzw. des Programms" zu vermeiden
        private void tabControlAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The reader object is told the new tab index before any other state is pushed for
            // that tab.
            ReaderComm.DoUpdateAction(tabControlAction.SelectedIndex);
            // Indexes follow the order in which the tabs were added: 0 send URI, 1 send NDEF, 2
            // read NDEF, 3 read tag.
            switch (tabControlAction.SelectedIndex)
            {
                case 0:
                    // Setting Checked fires the CheckedChanged handlers, and so
                    // DoUpdateHF/DoUpdateLF, only when the value actually changes.
                    cbReadHF.Checked = false;
                    cbReadLF.Checked = false;
                    // Rebuilds and resends URIMessage from the current URI inputs, so returning to
                    // the tab pushes that message again.
                    btnChangeURIMessage.PerformClick();
                    break;
                case 1:
                    cbReadHF.Checked = false;
                    cbReadLF.Checked = false;
                    ReaderComm.DoUpdateNDEFMessage(SendMessage);
                    break;
                case 2:
                    cbReadHF.Checked = false;
                    cbReadLF.Checked = false;
                    break;
                case 3:
                    // Only the tag-ID tab turns on both HF and LF reading.
                    cbReadHF.Checked = true;
                    cbReadLF.Checked = true;
                    break;
            }
        }
        //Versteckt die Reader-Log Box
        private void cbHideLogBox_CheckedChanged(object sender, EventArgs e)
        {
            // The hidden and shown heights differ by 130 pixels, the space used by the log box
            // below the tabs. The size is applied through Form.ActiveForm rather than this.
            if (cbHideLogBox.Checked)
                Form.ActiveForm.Size = new Size(533, 563);
            else
                Form.ActiveForm.Size = new Size(533, 693);
        }

        //Damit ist Abfrage möglich ob HF-Checkbox geändert wurde
        private void cbReadHF_CheckedChanged(object sender, EventArgs e)
        {
            ReaderComm.DoUpdateHF(cbReadHF.Checked);
        }
        //Damit ist Abfrage möglich ob LF-Checkbox geändert wurde
        private void cbReadLF_CheckedChanged(object sender, EventArgs e)
        {
            ReaderComm.DoUpdateLF(cbReadLF.Checked);
        }

        #endregion

        #region HelpFunctions

        //Füllt die TNF-Box und die URI-Typ-Box
        private void initBoxes()
        {
            // Both lists are cleared first, so calling this again does not duplicate the entries.
            cbTNF.Items.Clear();
            cbNewURIType.Items.Clear();

            NFC.TTNFTypes tTNF = new NFC.TTNFTypes();
            // TNF entries go in enumeration order. UpdateNDEFSendFields later uses a TNF token
            // directly as a list index, so it relies on this order.
            foreach (NFC.TSNEPCMD res in tTNF)
            {
                cbTNF.Items.Add(res);
            }

            NFC.TURITypes URIPro = new NFC.TURITypes();
            foreach (NFC.TSNEPCMD res in URIPro)
            {
                cbNewURIType.Items.Add(res);
            }

            // Index 1 is the URI type preselected when the form loads; cbTNF starts on its first
            // entry.
            cbNewURIType.SelectedIndex = 1;
            cbTNF.SelectedIndex = 0;
        }


        //Versteckt das Logo und baut die Liste auf
        private void cbHideLogo_CheckedChanged(object sender, EventArgs e)
        {
            // iArrange is the number of pixels the tab area grows upward when the logo is hidden.
            int iArrange = 0;

            if (cbHideLogo.Checked)
            {
                iArrange = 229;
                // Example: checked gives a list height of 186 + 6 + 229 = 421, the tab control a
                // height of 249 + 229 = 478, and a top of 249 - 229 = 20.
                lbReadNDEF.Size = new Size(463, 186 + 6 + iArrange);
            }
            else
            {
                iArrange = 0;
                // Unchecked restores the base layout: list height 186, tab height 249 and top 249.
                lbReadNDEF.Size = new Size(463, 186 + 0 + iArrange);
            }
            picBoxLogo.Visible = !cbHideLogo.Checked;
            tabControlAction.Size = new Size(483, 249 + iArrange);
            tabControlAction.Location = new Point(18, 249 - iArrange);

            // The payload boxes grow by the same amount, and the checkboxes under them move down
            // by it, so they stay below the enlarged text areas.
            txtRPayload.Size = new Size(388, 66 + iArrange);
            cbEnterHex.Location = new Point(78, 194 + iArrange);

            txtrichReadedPayload.Size = new Size(409, 67+iArrange);
            cbShowHex.Location = new Point(60, 194 + iArrange);
            cbExtendedView.Location = new Point(152, 194 + iArrange);

            lbTagIDs.Size = new Size(463, 184 + iArrange);
        }

        #endregion
        #region SendDataFunctions

        //Baut die NDEF-Nachricht für das Senden des Typen U auf
        private void btnChangeURIMessage_Click(object sender, EventArgs e)
        {
            ReaderTools rtct = new ReaderTools();
            // Requires a selected URI type; initBoxes provides one before the first call from
            // DemoGUI_Load.
            NFC.TSNEPCMD tURIType = (NFC.TSNEPCMD)cbNewURIType.SelectedItem;

            // The message is cleared first, so it always holds exactly one record after this
            // handler.
            if (URIMessage != null)
                URIMessage.Clear();
            // Payload is the selected type's token as a single byte followed by the UTF-8 bytes of
            // the text. A token above 255 makes Convert.ToByte throw.
            URIMessage.Add(new NFC.NDEFMessage.Record(1, new byte[]{0x55}, null, rtct.AddByteArray(new byte[] { System.Convert.ToByte(tURIType.Token) }, Encoding.UTF8.GetBytes(txtNewURIMessage.Text)), 0));

            // The current-message boxes are updated only after the message has been handed to the
            // reader object.
            ReaderComm.DoUpdateNDEFMessage(URIMessage);
            this.txtCurrURIMessage.Text = txtNewURIMessage.Text;
            this.txtCurrURIType.Text = tURIType.Name;
        }

        //Aktivieren der Eingabefelder
        private void cbID_CheckedChanged(object sender, EventArgs e)
        {
            // Each checkbox decides whether its field can be edited. GetRecord also reads the same
            // checkbox to decide whether that field is null.
            txtID.Enabled = cbID.Checked;
        }
        private void cbType_CheckedChanged(object sender, EventArgs e)
        {
            txtType.Enabled = cbType.Checked;
        }
        private void cbPayload_CheckedChanged(object sender, EventArgs e)
        {
            txtRPayload.Enabled = cbPayload.Checked;
        }

        //Absenden der NDEF-Nachricht
        private void btnChangeRecord_Click(object sender, EventArgs e)
        {
            NFC.NDEFMessage.Record RecItems = (NFC.NDEFMessage.Record)cbRecordNumber.SelectedItem;
            // The record's count is used as its index in SendMessage, so counts must stay equal to
            // positions.
            int i = RecItems.count;
            
            // The selected slot is replaced with a new record built from the input fields, keeping
            // the same count.
            SendMessage[i] = GetRecord(Convert.ToByte(i));

            UpdatecbRecordNumber(i);
            ReaderComm.DoUpdateNDEFMessage(SendMessage);
        }

        //Senden einer Addition der NDEF-Tabelle an das Gerät
        private void btnAddRecord_Click(object sender, EventArgs e)
        {
            // The new record's count is the number of entries currently listed. For example, with
            // two records it gets count 2, its index after Add.
            SendMessage.Add(GetRecord(Convert.ToByte(cbRecordNumber.Items.Count)));

            // Refreshing the combo box selects the new last entry, which fires the field update.
            UpdatecbRecordNumber(SendMessage.Count - 1);
            ReaderComm.DoUpdateNDEFMessage(SendMessage);
        }

        //Sendet die neue Nachricht
        private void btnDeleteRecord_Click(object sender, EventArgs e)
        {
            NFC.NDEFMessage.Record RecItems = (NFC.NDEFMessage.Record)cbRecordNumber.SelectedItem;
            int iSelectedValue = RecItems.count;
            // Builds a new list without the selected record instead of removing it in place.
            NFC.NDEFMessage.NDEFRecords helpMessage = new NFC.NDEFMessage.NDEFRecords();
            for (int j = 0; j < SendMessage.Count; j++)
            {
                // Matches by count, not by reference, so any record sharing the selected count is
                // also dropped.
                if (SendMessage[j].count != RecItems.count)
                {
                    helpMessage.Add(SendMessage[j]);
                }
            }
            // Deleting the only record leaves an empty placeholder record, so the combo box always
            // has an entry to select.
            if (helpMessage.Count == 0)
            {
                helpMessage.Add(new NFC.NDEFMessage.Record(0, null, null, null, 0));
            }
            int i = 0;
            // Renumbers the remaining records. Example: counts 0, 1, 2 with 1 deleted leave 0 and
            // 2, which become 0 and 1.
            foreach(NFC.NDEFMessage.Record RecCount in helpMessage)
            {
                RecCount.count = i;
                i++;
            }
            SendMessage = helpMessage;

            UpdatecbRecordNumber(0);
            ReaderComm.DoUpdateNDEFMessage(SendMessage);
        }

        //Löschen der Tabelle an das Gerät
        private void btnClearRecords_Click(object sender, EventArgs e)
        {
            SendMessage.Clear();
            // Like delete, clearing keeps one empty placeholder record with count 0.
            SendMessage.Add(new NFC.NDEFMessage.Record(0, null, null, null, 0));

            UpdatecbRecordNumber(0);
            ReaderComm.DoUpdateNDEFMessage(SendMessage);
            
        }

        //Ruft die Werte aus der Tabelle ab
        private void cbRecordNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateNDEFSendFields();
        }
        //Ändert die Darstellung zwischen Hex/ASCII 
        private void cbEnterHex_CheckedChanged(object sender, EventArgs e)
        {
            // Redisplays the selected record's fields in the new format; text typed but not yet
            // saved is replaced.
            UpdateNDEFSendFields();
        }

        private NFC.NDEFMessage.Record GetRecord(byte Count)
        {
            ReaderTools rtct = new ReaderTools();
            // The TNF token becomes the record's first constructor argument as a byte.
            NFC.TSNEPCMD tTNF = (NFC.TSNEPCMD)cbTNF.SelectedItem;
            byte[] id = null, payload = null, type = null;

            // Hex mode strips spaces and parses the text as hex bytes; otherwise each character
            // becomes one ASCII byte. A field whose checkbox is unchecked stays null.
            if (cbEnterHex.Checked)
            {
                if(cbID.Checked)
                    id = rtct.GetByteArrayfromPRS(deleteSaces(txtID.Text));
                if (cbPayload.Checked)
                    payload = rtct.GetByteArrayfromPRS(deleteSaces(txtRPayload.Text));
                if (cbType.Checked)
                    type = rtct.GetByteArrayfromPRS(deleteSaces(txtType.Text));
            }
            else
            {
                if (cbID.Checked)
                    id = System.Text.Encoding.ASCII.GetBytes(txtID.Text);
                if(cbPayload.Checked)
                    payload = System.Text.Encoding.ASCII.GetBytes(txtRPayload.Text);
                if (cbType.Checked)
                    type = System.Text.Encoding.ASCII.GetBytes(txtType.Text);
            }
            // Count is passed in by the caller so the record keeps the index it will occupy.
            return new NFC.NDEFMessage.Record(Convert.ToByte(tTNF.Token), type, id, payload, Count);
        }
        private void UpdatecbRecordNumber(int index)
        {
            // Rebuilds the combo box from SendMessage, so its entries always mirror the message in
            // order.
            cbRecordNumber.Items.Clear();
            foreach (NFC.NDEFMessage.Record res in SendMessage)
            {
                cbRecordNumber.Items.Add(res);
            }
            // After Clear the selection is -1, so setting any valid index fires
            // SelectedIndexChanged and refreshes the edit fields.
            cbRecordNumber.SelectedIndex = index;
        }

        //Darstellung und Update der Sendefelder
        private void UpdateNDEFSendFields()
        {
            NFC.NDEFMessage.Record RecItems = (NFC.NDEFMessage.Record)cbRecordNumber.SelectedItem;

            NFC.TTNFTypes tTNF = new NFC.TTNFTypes();

            foreach (NFC.TSNEPCMD res in tTNF)
            {
                // Selects the TNF entry by using the token as the list index, which matches only
                // because initBoxes adds the types in enumeration order.
                if (res.Token == RecItems.TypeNameFormat)
                {
                    cbTNF.SelectedIndex = res.Token;
                }
            }

            if (RecItems.ID != null)
            {
                // Checking the box also enables txtID through cbID_CheckedChanged; a null field
                // unchecks, disables and clears it.
                cbID.Checked = true;
                if (cbEnterHex.Checked)
                {
                    txtID.Text = RecItems.GetIDByteString();
                }
                else
                {
                    txtID.Text = RecItems.GetIDString();
                }
            }
            else
            {
                cbID.Checked = false;
                txtID.Clear();
            }

            if (RecItems.Type != null)
            {
                cbType.Checked = true;
                if (cbEnterHex.Checked)
                {
                    txtType.Text = RecItems.GetTypeByteString();
                }
                else
                {
                    txtType.Text = RecItems.GetTypeString();
                }
            }
            else
            {
                cbType.Checked = false;
                txtType.Clear();
            }

            if (RecItems.Payload != null)
            {
                cbPayload.Checked = true;
                if (cbEnterHex.Checked)
                {
                    txtRPayload.Text = RecItems.GetPayloadByteString();
                }
                else
                {
                    txtRPayload.Text = RecItems.GetPayloadString();
                }
            }
            else
            {
                cbPayload.Checked = false;
                txtRPayload.Clear();
            }
        }

        //Entfernen der Leerzeichen aus den HEX-Strings
        private string deleteSaces(string Text)
        {
            // Starts as null, so an empty or all-space input returns null rather than an empty
            // string. Only the space character is removed; tabs and line breaks stay.
            string ortext = null;

            for (int i = 0; i < Text.Length; i++)
            {
                if (Text[i] != ' ')
                {
                    ortext += Text[i];
                }
            }
            return ortext;
        }
        #endregion
        #region ReadDataFunctions

        //Erkennt einen Wechsel im ausgewählten Record
        private void cbRecordNumberRead_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateNDEFReceivedFields();
        }

        //Ändert die Darstellung zwischen Hex/ASCII 
        private void cbShowHex_CheckedChanged(object sender, EventArgs e)
        {
            UpdateNDEFReceivedFields();
        }


        //Darstellung und Update der Empfangsfelder
        private void UpdateNDEFReceivedFields()
        {
            // Nothing is selected when no records have been read, so the fields are left
            // unchanged.
            if (cbRecordNumberRead.SelectedItem == null)
                return;

            
            NFC.NDEFMessage.Record RecItems = (NFC.NDEFMessage.Record)cbRecordNumberRead.SelectedItem;

            NFC.TTNFTypes tTNF = new NFC.TTNFTypes();
            // Cleared first so that a TNF value with no matching entry shows as empty instead of
            // the previous record's name.
            txtReadedTNF.Clear();

            foreach (NFC.TSNEPCMD res in tTNF)
            {
                if (res.Token == RecItems.TypeNameFormat)
                {
                    txtReadedTNF.Text = res.Name;
                }
            }

            if (RecItems.ID != null)
            {
                
                if (cbShowHex.Checked)
                {
                    txtReadedID.Text = RecItems.GetIDByteString();
                }
                else
                {
                    txtReadedID.Text = RecItems.GetIDString();
                }
            }
            else
            {
                txtReadedID.Clear();
            }

            if (RecItems.Type != null)
            {
                
                if (cbShowHex.Checked)
                {
                    txtReadedType.Text = RecItems.GetTypeByteString();
                }
                else
                {
                    txtReadedType.Text = RecItems.GetTypeString();
                }
            }
            else
            {
                txtReadedType.Clear();
            }

            if (RecItems.Payload != null)
            {
                if (cbShowHex.Checked)
                {
                    txtrichReadedPayload.Text = RecItems.GetPayloadByteString();
                }
                else
                {
                    txtrichReadedPayload.Text = RecItems.GetPayloadString();
                }
            }
            else
            {
                txtrichReadedPayload.Clear();
            }
        }



        //Beschaltet die Listendarstellung und lässt sie zu/verdeckt
        private void cbExtendedBox_CheckedChanged(object sender, EventArgs e)
        {
            // The list view and the hex toggle are never visible together; the hex checkbox
            // applies only to the single-record fields.
            if (cbExtendedView.Checked)
            {
                lbReadNDEF.Visible = true;
                cbShowHex.Visible = false;
            }
            else
            {
                cbShowHex.Visible = true;
                lbReadNDEF.Visible = false;
            }
        }

        //Kopiert den aktuell, ausgegeben Nachrichteninhalt in den Sendebereich
        //Dementsprechend können auch aktuell, ausgegebene Nachrichten gelöscht werden,
        //soll ein Auslesevorgang stattfinden
        private void btnCopyToSend_Click(object sender, EventArgs e)
        {
            // When no records have been read, the send list is left untouched.
            if (cbRecordNumberRead.Items.Count > 0)
            {
                cbRecordNumber.Items.Clear();
                SendMessage.Clear();
                // The read records replace SendMessage in the order of the read combo box.
                foreach (NFC.NDEFMessage.Record RecItems in cbRecordNumberRead.Items)
                {
                    SendMessage.Add(RecItems);
                    cbRecordNumber.Items.Add(RecItems);
                }

                // Selecting the first copied record fires cbRecordNumber_SelectedIndexChanged,
                // which fills the send fields from it.
                cbRecordNumber.SelectedIndex = 0;
            }
        }



        #endregion
    }
}
