namespace BraraRo
{
    /// <summary>
    /// The one entry FrmLogin uses to hide the PIN and the password on their way to the server.
    /// </summary>
    public static class Crypto
    {
        public static string Encrypt(string text)
        {
            return new SimplerAES().Encrypt(text);
        }
    }
}
