/*
 * Holds an id, a code and a name. ToString formats the record by its code: "@" shows only the
 * name, "#" shows "# name", and any other code shows "code - name".
 */
namespace BraraRo
{
    class sklad
    {
        internal string id;
        internal string code;
        internal string nazev;

        public override string ToString()
        {
            if (code == "@")
                return nazev;
            else if (code == "#")
                return code +" "+nazev;
            else
                return code + " - " + nazev;
        
        }

        internal sklad(string id, string code, string nazev)
        {
            this.id = id;
            this.code = code;
            this.nazev = nazev;
        }


    }
}
