/*
 * Lists the URI prefixes that NFC URI records abbreviate to a one-byte code, each paired with that
 * code. The 36 entries run from 0x00 to 0x23 in order, so an entry's list index equals its token
 * and a code can be looked up by indexing. Code 0x00 maps to the empty string, meaning no prefix.
 * Codes above 0x23 have no entry, so indexing with them runs past the end of the list.
 */
using System.Collections.Generic;

namespace NFC
{
	class TURITypes : List<TSNEPCMD>
	{
		public TURITypes()
		{
		    this.Add(new TSNEPCMD("",                     0x00));
            this.Add(new TSNEPCMD("http://www.",          0x01));
            this.Add(new TSNEPCMD("https://www.",         0x02));
            this.Add(new TSNEPCMD("http://",              0x03));
            this.Add(new TSNEPCMD("https://",             0x04));
            this.Add(new TSNEPCMD("tel:",                 0x05));
            this.Add(new TSNEPCMD("mailto:",              0x06));
            this.Add(new TSNEPCMD("ftp://anonymous:anonymous@", 0x07));
            this.Add(new TSNEPCMD("ftp://ftp",            0x08));
            this.Add(new TSNEPCMD("ftps://",              0x09));
            this.Add(new TSNEPCMD("sftp://",              0x0A));
            this.Add(new TSNEPCMD("smb://",               0x0B));
            this.Add(new TSNEPCMD("nfs://",               0x0C));
            this.Add(new TSNEPCMD("ftp://",               0x0D));
            this.Add(new TSNEPCMD("dav://",               0x0E));
            this.Add(new TSNEPCMD("news:",                0x0F));
            this.Add(new TSNEPCMD("telnet://",            0x10));
            this.Add(new TSNEPCMD("imap:",                0x11));
            this.Add(new TSNEPCMD("rtsp://",              0x12));
            this.Add(new TSNEPCMD("urn:",                 0x13));
            this.Add(new TSNEPCMD("pop:",                 0x14));
            this.Add(new TSNEPCMD("sip:",                 0x15));
            this.Add(new TSNEPCMD("sips:",                0x16));
            this.Add(new TSNEPCMD("tftp:",                0x17));
            this.Add(new TSNEPCMD("btspp://",             0x18));
            this.Add(new TSNEPCMD("btl2cap://",           0x19));
            this.Add(new TSNEPCMD("btgoep://",            0x1A));
            this.Add(new TSNEPCMD("tcpobex://",           0x1B));
            this.Add(new TSNEPCMD("irdaobex://",          0x1C));
            this.Add(new TSNEPCMD("file://",              0x1D));
            this.Add(new TSNEPCMD("urn:epc:id:",          0x1E));
            this.Add(new TSNEPCMD("urn:epc:tag:",         0x1F));
            this.Add(new TSNEPCMD("urn:epc:pat:",         0x20));
            this.Add(new TSNEPCMD("urn:epc:raw:",         0x21));
            this.Add(new TSNEPCMD("urn:epc:",             0x22));
            this.Add(new TSNEPCMD("urn:nfc:",             0x23));


		}
	}
}
