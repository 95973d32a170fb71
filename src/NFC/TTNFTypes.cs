/*
 * Lists the eight NDEF Type Name Format values, 0x00 to 0x07, with readable names, in order so
 * each entry's index equals its token.
 */
using System.Collections.Generic;

namespace NFC
{
	class TTNFTypes : List<TSNEPCMD>
	{
		public TTNFTypes()
		{
		    Add(new TSNEPCMD("Empty", 0x00));
            Add(new TSNEPCMD("NFC Forum well-known type", 0x01));
            Add(new TSNEPCMD("Media-type as defined in RFC 2046", 0x02));
            Add(new TSNEPCMD("Absolute URI as defined in RFC 3986", 0x03));
            Add(new TSNEPCMD("NFC Forum external type", 0x04));
            Add(new TSNEPCMD("Unknown", 0x05));
            Add(new TSNEPCMD("Unchanged", 0x06));
            Add(new TSNEPCMD("Reserved", 0x07));
		}
	}
}
