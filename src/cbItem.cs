/*
 * Pairs an integer id with display text. ToString returns the text alone, so list controls show
 * only that.
 */
namespace BraraRo
{
    class cbItem
    {
        internal int id;
        internal string text;

        public override string ToString()
        {
            return text;
        }

        internal cbItem(int id, string text)
        {
            this.id = id;
            this.text = text;
        }
    }
}
