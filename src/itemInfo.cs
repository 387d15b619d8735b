using System;

namespace BraraRo
{
    // Položka, kterou ukládá modul ItemInfo 

    public struct itemInfo
    {
        public String code;
        public String ean;
        public String name;
        public String unit;
    }
}
