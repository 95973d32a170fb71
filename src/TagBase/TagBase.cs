/*
 * Holds the fixed table of tag types the reader can report, as code and name pairs in one list, so
 * a reported type code can be matched to a name and the list can feed list controls. The codes run
 * without gaps from 0x40 to 0x5A and from 0x80 to 0x88.
 */
using System.Collections.Generic;

namespace TagBase
{
    /// <summary>
    /// One tag type the reader reports: its type code and a display name; ToString gives the name
    /// for list controls and the log.
    /// </summary>
    class TTagDesc
    {
        /// <summary>
        /// The shown text; ToString returns it unchanged, so a list control holding TTagDesc
        /// objects shows this name.
        /// </summary>
        public string Name;
        /// <summary>
        /// The code as the reader reports it, e.g. 0x80 pairs with "MIFARE / ISO14443A".
        /// </summary>
        public int TypeID;

        public TTagDesc(string Name, int TypeID)
        {
            this.Name = Name;
            this.TypeID = TypeID;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The reader's tag type codes: LF types from 0x40, HF types from 0x80.
    /// </summary>
    class TTagBase : List<TTagDesc>
    {
        /// <summary>
        /// The list is filled in the constructor, so each new TTagBase holds the same 36 entries in
        /// this order: 27 LF codes, then 9 HF codes.
        /// </summary>
        public TTagBase()
        {
            Add(new TTagDesc("EM4102", 0x40));
            Add(new TTagDesc("HITAG 1/S", 0x41));
            Add(new TTagDesc("HITAG 2", 0x42));
            Add(new TTagDesc("EM4150", 0x43));
            Add(new TTagDesc("AT5555", 0x44));
            Add(new TTagDesc("ISO FDX-B", 0x45));
            Add(new TTagDesc("EM4026", 0x46));
            Add(new TTagDesc("HITAG U", 0x47));
            Add(new TTagDesc("EM4305", 0x48));
            Add(new TTagDesc("HID Prox", 0x49));
            Add(new TTagDesc("TIRIS", 0x4A));
            Add(new TTagDesc("Cotag", 0x4B));
            Add(new TTagDesc("ioProx", 0x4C));
            Add(new TTagDesc("Indi Tag", 0x4D));
            Add(new TTagDesc("Honey Tag", 0x4E));
            Add(new TTagDesc("AWID", 0x4F));
            Add(new TTagDesc("G-Prox", 0x50));
            Add(new TTagDesc("Pyramid", 0x51));
            Add(new TTagDesc("Keri", 0x52));
            Add(new TTagDesc("Deister", 0x53));
            Add(new TTagDesc("Cardax", 0x54));
            Add(new TTagDesc("Nedap", 0x55));
            Add(new TTagDesc("PAC", 0x56));
            Add(new TTagDesc("IDTECK", 0x57));
            Add(new TTagDesc("UltraProx", 0x58));
            Add(new TTagDesc("ICT", 0x59));
            Add(new TTagDesc("Isonas", 0x5A));

            Add(new TTagDesc("MIFARE / ISO14443A", 0x80));
            Add(new TTagDesc("ISO14443B", 0x81));
            Add(new TTagDesc("ISO15693", 0x82));
            Add(new TTagDesc("LEGIC", 0x83));
            Add(new TTagDesc("HID iCLASS", 0x84));
            Add(new TTagDesc("FeliCa", 0x85));
            Add(new TTagDesc("SRX", 0x86));
            Add(new TTagDesc("NFC peer-to-peer", 0x87));
            Add(new TTagDesc("BLE", 0x88));
        }
    }
}
