/*
 * Holds a code-list entry with a numeric ID, a string code and a text. ToString shows it as "IDS -
 * text", for example "A1 - Sample".
 */
namespace BraraRo
{
    class ciselnik
    {
        internal int ID;
        internal string IDS;
        internal string stext;

        public override string ToString()
        {
            return IDS + " - " + stext;
        }

        internal ciselnik(int id, string IDS, string nazev)
        {
            this.ID = id;
            this.IDS = IDS;
            this.stext = nazev;
        }
    }
}
