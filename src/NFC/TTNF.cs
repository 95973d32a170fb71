using System.Collections.Generic;

namespace NFC
{
    /// <summary>
    /// Same names and tokens as TTNFTypes, so lookup by token here equals lookup by index.
    /// </summary>
    class TTNF : List<TSNEPCMD>
    {
        public TTNF()
            : base()
        {
            this.Add(new TSNEPCMD("Empty", 0x00));
            this.Add(new TSNEPCMD("NFC Forum well-known type", 0x01));
            this.Add(new TSNEPCMD("Media-type as defined in RFC 2046", 0x02));
            this.Add(new TSNEPCMD("Absolute URI as defined in RFC 3986", 0x03));
            this.Add(new TSNEPCMD("NFC Forum external type", 0x04));
            this.Add(new TSNEPCMD("Unknown", 0x05));
            this.Add(new TSNEPCMD("Unchanged", 0x06));
            this.Add(new TSNEPCMD("Reserved", 0x07));
        }
    }
}
