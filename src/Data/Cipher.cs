/*
 * Reversibly shifts each character by an amount that cycles with its index: Encrypt adds 1 + (i %
 * 4), giving shifts 1, 2, 3, 4, 1, and so on, so "abcd" becomes "bdfh". Decrypt subtracts the same
 * amounts to restore the input.
 */
namespace SovietChallengeJavelin1980.Data
{
    public class Cipher
    {
        public static string Encrypt(string clearText, string Password)
        {
            string EncryptedText = "";
            for (int i = 0; i < clearText.Length; i++)
                EncryptedText += (char)(clearText[i] + 1 + (i % 4));
            return EncryptedText;
        }

        public static string Decrypt(string cipherText, string Password)
        {
            string DecryptedText = "";
            for (int i = 0; i < cipherText.Length; i++)
                DecryptedText += (char)(cipherText[i] - 1 - (i % 4));
            return DecryptedText;
        }
    }
}
