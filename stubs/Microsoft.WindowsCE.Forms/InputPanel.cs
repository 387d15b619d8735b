// Stand-in for the Windows CE soft input panel (the on-screen keyboard of the device). This host
// has no such keyboard: the panel only keeps whether it is shown.
namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel
    {
        public bool Enabled { get; set; }
    }
}
