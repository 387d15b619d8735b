/*
 * Holds an item record with an id, its itemInfo and a quantity. Equality depends on the id alone.
 */
namespace BraraRo
{
    public class DATitem
    {
        public string id;
        public itemInfo info; 
        public double quantity;
                
        
        public DATitem() { }

        /// <summary>
        /// Two records are equal when their ids match; quantity and info are ignored. A null
        /// argument throws on dat.id, and an argument of another type throws on the cast.
        /// </summary>
        public override bool Equals(object obj)
        {
            DATitem dat = (DATitem)obj;
            if (id != dat.id)
                return false;
            else
                return true;
        }
        

        public DATitem(string id, double quantity)
        {
            this.id = id;
            this.quantity = quantity;
        }
    }
}
