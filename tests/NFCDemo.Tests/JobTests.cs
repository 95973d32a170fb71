/*
 * Exercises each tab of the demo window end to end. Every test opens a GuiSession, waits for the
 * SNEP connection line in the log, drives controls on the window's thread and feeds field events
 * (a phone, a tag, a removal) to the reader script. Results are checked in two places: the
 * window's controls and log box, and the lines the script prints about what it received. The hex
 * strings expected from the script follow the NDEF layout written by NDEFRecords.GetBytes and read
 * by GetMessage.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace NFCDemo.Tests
{
    /// <summary>
    /// The jobs of the window, each run against the reader stand-in.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Marks a finished start-up; tests wait for it before touching the window, so start-up
        /// traffic does not overlap their own.
        /// </summary>
        const string Connected = "Initialize SNEP connection: successful";

        static string Hex(string ascii)
        {
            // Uppercase hex with no separators, matching the script's output, e.g. "hi" gives
            // "6869".
            return BitConverter.ToString(Encoding.ASCII.GetBytes(ascii)).Replace("-", "");
        }

        [Fact]
        public void StartOpensTheWindowAndConnects()
        {
            using (GuiSession gui = new GuiSession())
            {
                gui.WaitForLog(Connected);
                // Firmware 1.47 passes the version check that the next test fails with 1.46.
                Assert.Contains("TWN4 connected     FW: TWN4/CF1.47/PRS1.02", gui.Items("lbLogBox"));
                gui.WaitForOutput("LED 2 on");
                Assert.Contains(gui.Output, line => line.StartsWith("beep"));
                // The tab order matters because the other tests select tabs by index 0 to 3.
                Assert.Equal(new[] { "Send URI", "Send NDEF", "Read NDEF", "Read TAGs" },
                    gui.Get(() => gui.Find<TabControl>("tabControlAction").TabPages.Cast<TabPage>().Select(p => p.Text).ToArray()));
                Assert.True(gui.Get(() => gui.Find<PictureBox>("picBoxLogo").Image != null));
            }
        }

        [Fact]
        public void StartHandlesAMissingReaderOldFirmwareAndARefusedSnep()
        {
            using (GuiSession gui = new GuiSession(withReader: false))
            {
                // No script runs, so no port file exists and the lookup yields no port.
                gui.WaitForLog("No TWN4 found");
            }
            using (GuiSession gui = new GuiSession("--version TWN4/CF1.46/PRS1.02"))
            {
                // CF1.46 is one step below the 1.47 that the log message asks for, so the firmware
                // hint is logged and the connected line never appears.
                gui.WaitForLog("Simple Protocol V1.02, e.g. TWN4_Cx147_PRS102_CDC_Simple_Protocol.bix");
                Assert.Contains("Please use at least TWN4 MIFARE NFC with CDC firmware V1.47 and ", gui.Items("lbLogBox"));
                Assert.DoesNotContain(Connected, gui.Items("lbLogBox"));
            }
            // A refused SNEP initialisation skips one pass; the reader stays connected and is polled.
            using (GuiSession gui = new GuiSession("--no-snep"))
            {
                gui.WaitFor(() => gui.Output.Any(line => line.StartsWith("searching tag types")), "polling");
                Assert.DoesNotContain("TWN4 disconnected", gui.Items("lbLogBox"));
            }
        }

        [Fact]
        public void SendUriPushesTheUriRecordInFragments()
        {
            using (GuiSession gui = new GuiSession())
            {
                gui.WaitForLog(Connected);
                // 12 characters plus 188 make 200; with the prefix code the payload is 201 bytes,
                // too long for one 128-byte transfer.
                string text = "example.org/" + new string('a', 188);
                gui.Do(() =>
                {
                    gui.Find<ComboBox>("cbNewURIType").SelectedIndex = 4;
                    gui.Find<TextBox>("txtNewURIMessage").Text = text;
                    gui.Find<Button>("btnChangeURIMessage").PerformClick();
                });
                Assert.Equal("https://", gui.Text("txtCurrURIType"));
                Assert.Equal(text, gui.Text("txtCurrURIMessage"));

                gui.Field("phone");
                // D1 is MB 0x80, ME 0x40 and SR 0x10 with TNF 1; then come type length 01, payload
                // length C9 (201), type 55 ("U"), the prefix code 04 and the text.
                gui.WaitForOutput("phone received: D101C95504" + Hex(text));
                gui.WaitForLog("successful");
                string[] log = gui.Items("lbLogBox");
                Assert.Contains("NFC device found", log);
                // The message is 4 header bytes plus 201 payload bytes, 205 in all, so a 128-byte
                // transfer leaves 77.
                Assert.Contains("Sending NDEF message: TX 128 Bytes: OK, 77 Bytes remaining", log);
                Assert.Contains("TX 77 Bytes: OK, 0 Bytes remaining", log);

                // Taking the phone away must be logged as a disconnect after the earlier connected
                // line.
                gui.Field("remove");
                gui.WaitForLog("NFC device disconnected");
                Assert.Contains(gui.Items("lbLogBox"), line => line.StartsWith("NFC device connected."));
            }
        }

        [Fact]
        public void SendNdefPushesTheEditedRecords()
        {
            using (GuiSession gui = new GuiSession())
            {
                gui.WaitForLog(Connected);
                gui.Do(() =>
                {
                    // Tab 1 is the NDEF editor; clearing first leaves one known record to change.
                    gui.Find<TabControl>("tabControlAction").SelectedIndex = 1;
                    gui.Find<Button>("btnClearRecords").PerformClick();
                    gui.Find<ComboBox>("cbTNF").SelectedIndex = 2;
                    gui.Find<CheckBox>("cbID").Checked = true;
                    gui.Find<CheckBox>("cbType").Checked = true;
                    gui.Find<CheckBox>("cbPayload").Checked = true;
                    gui.Find<TextBox>("txtID").Text = "r1";
                    gui.Find<TextBox>("txtType").Text = "text/plain";
                    gui.Find<RichTextBox>("txtRPayload").Text = "hi";
                    gui.Find<Button>("btnChangeNDEFRecord").PerformClick();

                    gui.Find<ComboBox>("cbTNF").SelectedIndex = 4;
                    gui.Find<CheckBox>("cbID").Checked = false;
                    gui.Find<TextBox>("txtType").Text = "ex.com:t";
                    gui.Find<RichTextBox>("txtRPayload").Text = "x";
                    // Adding twice and deleting once leaves two records, so both adding and
                    // removing are exercised.
                    gui.Find<Button>("btnAddRecord").PerformClick();
                    gui.Find<Button>("btnAddRecord").PerformClick();
                    gui.Find<Button>("btnDeleteRecord").PerformClick();

                    gui.Find<ComboBox>("cbRecordNumber").SelectedIndex = 1;
                    // In hex mode the second record's fields show as spaced hex; it has no ID, so
                    // that box stays empty.
                    gui.Find<CheckBox>("cbEnterHex").Checked = true;
                });
                Assert.Equal(new[] { "Record #1: Media-type as defined in RFC 2046", "Record #2: NFC Forum external type" }, gui.Items("cbRecordNumber"));
                Assert.Equal("65 78 2E 63 6F 6D 3A 74", gui.Text("txtType"));
                Assert.Equal("", gui.Text("txtID"));

                gui.Field("phone");
                // Record 1 is 9A (MB, SR and IL with TNF 2), then type length 0A for "text/plain",
                // payload length 02 for "hi", ID length 02 for "r1", then type, ID and payload in
                // that order. Record 2 is 54 (ME and SR with TNF 4, no IL), with type length 08
                // and payload length 01.
                gui.WaitForOutput("phone received: 9A0A0202" + Hex("text/plain") + Hex("r1") + Hex("hi") + "540801" + Hex("ex.com:t") + Hex("x"));
            }
        }

        [Fact]
        public void SendNdefKeepsEmptyHexFieldsAndAPlaceholderRecord()
        {
            using (GuiSession gui = new GuiSession())
            {
                gui.WaitForLog(Connected);
                gui.Do(() =>
                {
                    gui.Find<TabControl>("tabControlAction").SelectedIndex = 1;
                    gui.Find<CheckBox>("cbEnterHex").Checked = true;
                    // Deleting the only record does not empty the list: a record with TNF "Empty"
                    // and no payload remains.
                    gui.Find<Button>("btnDeleteRecord").PerformClick();
                });
                Assert.Equal(new[] { "Record #1: Empty" }, gui.Items("cbRecordNumber"));
                Assert.False(gui.Get(() => gui.Find<CheckBox>("cbPayload").Checked));

                gui.Do(() =>
                {
                    gui.Find<CheckBox>("cbID").Checked = true;
                    // Saves the remaining record with the ID switched on but left blank, so the ID
                    // is present with length 0.
                    gui.Find<Button>("btnChangeNDEFRecord").PerformClick();
                });
                Assert.True(gui.Get(() => gui.Find<CheckBox>("cbID").Checked));

                gui.Field("phone");
                // D8 is MB, ME, SR and IL with TNF 0, followed by type, payload and ID lengths of
                // zero.
                gui.WaitForOutput("phone received: D8000000");
            }
        }

        [Fact]
        public void ReadNdefShowsThePushedRecords()
        {
            // Record 1: 91 is MB and SR with TNF 1, type length 01, payload length 0C (the code
            // byte 04 plus the 11 characters of "example.org"), type 55. Record 2: 5A is ME, SR
            // and IL with TNF 2, with the same fields as the send test.
            string message = "9101" + "0C" + "55" + "04" + Hex("example.org") + "5A0A0202" + Hex("text/plain") + Hex("r1") + Hex("hi");
            using (GuiSession gui = new GuiSession())
            {
                gui.WaitForLog(Connected);
                gui.Do(() => gui.Find<TabControl>("tabControlAction").SelectedIndex = 2);
                // A polling pass that began on the send tab would still take the phone; let it end.
                Thread.Sleep(500);
                gui.Field("phone " + message);
                gui.WaitForLog("NDEF message received");
                gui.WaitForOutput("phone message read out: " + message);
                // The type "U" of the first record shows that the read fields have been filled.
                gui.WaitFor(() => gui.Text("txtReadedType") == "U", "the first record");
                Assert.Equal(new[] { "Record #1: NFC Forum well-known type", "Record #2: Media-type as defined in RFC 2046" }, gui.Items("cbRecordNumberRead"));
                Assert.Equal("NFC Forum well-known type", gui.Text("txtReadedTNF"));

                gui.Do(() =>
                {
                    gui.Find<ComboBox>("cbRecordNumberRead").SelectedIndex = 1;
                    gui.Find<CheckBox>("cbShowHex").Checked = true;
                });
                Assert.Equal("Media-type as defined in RFC 2046", gui.Text("txtReadedTNF"));
                Assert.Equal("72 31", gui.Text("txtReadedID"));
                Assert.Equal("68 69", gui.Text("txtrichReadedPayload"));
                gui.Do(() => gui.Find<CheckBox>("cbShowHex").Checked = false);
                Assert.Equal("text/plain", gui.Text("txtReadedType"));
                Assert.Equal("hi", gui.Text("txtrichReadedPayload"));

                // The extended view lists the parsed fields, including the prefix for code 04 and
                // the record 2 ID.
                gui.Do(() => gui.Find<CheckBox>("cbExtendedView").Checked = true);
                Assert.True(gui.Get(() => gui.Find<ListBox>("lbReadNDEF").Visible));
                string[] extended = gui.Items("lbReadNDEF");
                Assert.Contains("protocol field: https://", extended);
                Assert.Contains("URI field: example.org", extended);
                Assert.Contains("ID: r1", extended);

                gui.Do(() => gui.Find<Button>("btnCopyToSend").PerformClick());
                // Copying hands the read records to the send editor, so both record lists show the
                // same entries.
                Assert.Equal(gui.Items("cbRecordNumberRead"), gui.Items("cbRecordNumber"));
            }
        }

        [Fact]
        public void CopyToSendWithNothingReadKeepsTheSendList()
        {
            using (GuiSession gui = new GuiSession())
            {
                gui.WaitForLog(Connected);
                gui.Do(() =>
                {
                    gui.Find<TabControl>("tabControlAction").SelectedIndex = 2;
                    gui.Find<Button>("btnCopyToSend").PerformClick();
                });
                // With nothing read, the send list keeps its single default well-known record
                // instead of being emptied.
                Assert.Equal(new[] { "Record #1: NFC Forum well-known type" }, gui.Items("cbRecordNumber"));
            }
        }

        [Fact]
        public void ReadTagsReportsATagOncePerAppearance()
        {
            // Type 80 is the code that TTagBase names "MIFARE / ISO14443A".
            const string found = "Tag found; ID: 04A1B2C3D4E5F6; Type:MIFARE / ISO14443A";
            using (GuiSession gui = new GuiSession())
            {
                gui.WaitForLog(Connected);
                gui.Do(() => gui.Find<TabControl>("tabControlAction").SelectedIndex = 3);
                gui.WaitForOutput("searching tag types: LF mask FFFFFFFF, HF mask FFFFFFFF");
                gui.Field("tag 80 04A1B2C3D4E5F6");
                gui.WaitFor(() => gui.Items("lbTagIDs").Contains(found), "the tag");
                Assert.Contains(found, gui.Items("lbLogBox"));

                // 2.5 s with the tag still in the field must not add a second entry; after removal
                // and another pause the same tag counts as a new appearance.
                Thread.Sleep(2500);
                Assert.Single(gui.Items("lbTagIDs"), found);
                gui.Field("remove");
                Thread.Sleep(2500);
                gui.Field("tag 80 04A1B2C3D4E5F6");
                gui.WaitFor(() => gui.Items("lbTagIDs").Count(line => line == found) == 2, "the tag again");
            }
        }

        [Fact]
        public void ReadTagsSearchesOnlyTheChosenFamilies()
        {
            const string lf = "Tag found; ID: 002468ACF1; Type:EM4102";
            using (GuiSession gui = new GuiSession())
            {
                gui.WaitForLog(Connected);
                // The tab checks HF before LF, so the stand-in may see LF off on the way to both on.
                gui.Do(() => gui.Find<TabControl>("tabControlAction").SelectedIndex = 3);
                gui.WaitForOutput("searching tag types: LF mask FFFFFFFF, HF mask FFFFFFFF");
                // Unchecking LF must change the search to an LF mask of zero; only the last search
                // line is checked, since earlier ones may differ.
                gui.Do(() => gui.Find<CheckBox>("cbReadLF").Checked = false);
                const string hfOnly = "searching tag types: LF mask 00000000, HF mask FFFFFFFF";
                gui.WaitFor(() => gui.Output.Last(line => line.StartsWith("searching")) == hfOnly, hfOnly);
                gui.Field("tag 40 1234567880 33");
                // A tag held while LF is off must not be logged; turning LF back on must find it
                // without a new tag event.
                Thread.Sleep(1000);
                Assert.DoesNotContain(lf, gui.Items("lbLogBox"));
                gui.Do(() => gui.Find<CheckBox>("cbReadLF").Checked = true);
                gui.WaitForLog(lf);

                gui.Field("remove");
                gui.Do(() =>
                {
                    // Tags are still reported away from tab 3: with tab 0 selected and HF checked,
                    // an ISO15693 tag (code 82) is logged.
                    gui.Find<TabControl>("tabControlAction").SelectedIndex = 0;
                    gui.Find<CheckBox>("cbReadHF").Checked = true;
                });
                gui.Field("tag 82 E004010203040506");
                gui.WaitForLog("Tag found; ID: E004010203040506; Type:ISO15693");
            }
        }

        [Fact]
        public void ViewOptionsHideTheLogAndTheLogo()
        {
            using (GuiSession gui = new GuiSession())
            {
                gui.WaitForLog(Connected);
                gui.Do(() => gui.Form.Activate());
                gui.WaitFor(() => gui.Get(() => Form.ActiveForm) == gui.Form, "the window to be active");

                // The window manager answers each resize later, so the size is waited for.
                gui.Do(() => gui.Find<CheckBox>("cbHideLogBox").Checked = true);
                // Hiding the log box takes 130 pixels off the height, from 693 down to 563, while
                // the width stays 533.
                gui.WaitFor(() => gui.Get(() => gui.Form.Size) == new Size(533, 563), "the height 563");
                gui.Do(() => gui.Find<CheckBox>("cbHideLogBox").Checked = false);
                gui.WaitFor(() => gui.Get(() => gui.Form.Size) == new Size(533, 693), "the height 693");

                gui.Do(() => gui.Find<CheckBox>("cbHideLogo").Checked = true);
                Assert.False(gui.Get(() => gui.Find<PictureBox>("picBoxLogo").Visible));
                // Without the logo the tab control moves up from y 249 to 20 and grows by the same
                // 229 pixels, from 249 to 478 high.
                Assert.Equal(new Rectangle(18, 20, 483, 478), gui.Get(() => gui.Find<TabControl>("tabControlAction").Bounds));
                Assert.Equal(new Size(463, 413), gui.Get(() => gui.Find<ListBox>("lbTagIDs").Size));
                gui.Do(() => gui.Find<CheckBox>("cbHideLogo").Checked = false);
                Assert.Equal(new Rectangle(18, 249, 483, 249), gui.Get(() => gui.Find<TabControl>("tabControlAction").Bounds));
            }
        }

        [Fact]
        public void CloseTurnsTheReaderOffAndClosesThePort()
        {
            using (GuiSession gui = new GuiSession())
            {
                gui.WaitForLog(Connected);
                // Waits for the search that follows connecting, so closing meets a reader that is
                // polling.
                gui.WaitForOutput("searching tag types: LF mask 00000000, HF mask 00000080");
                int before = gui.Output.Length;
                gui.Close();
                gui.WaitForOutput("port closed");
                // Everything printed after Close must be exactly these four lines in this order:
                // LED off, two beeps, then the closed port.
                Assert.Equal(new[]
                {
                    "LED 2 off",
                    "beep: volume 100, 2400 Hz, 50 ms on, 50 ms off",
                    "beep: volume 100, 2057 Hz, 50 ms on, 50 ms off",
                    "port closed",
                }, gui.Output.Skip(before).ToArray());
            }
        }
    }
}
