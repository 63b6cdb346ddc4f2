/*
 * Turns a string into another string by XOR-ing every character with one shared key. XOR with the
 * same key undoes itself, so one method both encrypts and decrypts.
 */
using Cat.Localization;
using Prirorex.Saving;
using UnityEngine;

public static class EncryptorDecryptor
{
    public static int key = 132890;

    public static string EncryptDecrypt(string textToEncrypt)
    {

        var inSb = new System.Text.StringBuilder(textToEncrypt);
        var outSb = new System.Text.StringBuilder(textToEncrypt.Length);
        char c;
        for (int i = 0; i < textToEncrypt.Length; i++)
        {
            c = inSb[i];
            // The cast to char keeps only the low 16 bits of the result, so only the key's low 16
            // bits change the output.
            c = (char)(c ^ key);
            outSb.Append(c);
        }

        return outSb.ToString();
    }
}
