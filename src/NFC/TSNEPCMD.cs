/*
 * Pairs a display name with an integer token; ToString returns the name, so list controls show it.
 */
using System;

namespace NFC
{
    class TSNEPCMD
    {
        public String Name;
        public Int32 Token;

        public TSNEPCMD(String Name, Int32 Token)
        {
            this.Name = Name;
            this.Token = Token;

        }
        public override String ToString()
        {
            return this.Name;
        }
    }
}
