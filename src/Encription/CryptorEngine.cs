/*
 * Encrypt XORs the UTF-8 bytes of the text with a repeating byte key and Base64-encodes the
 * result. Decrypt undoes both steps in reverse order, and XOR with the same key restores the
 * original bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;
 
namespace Encription
{
	public class CryptorEngine
	{
		public CryptorEngine() 
		{
	 
		}
		
		public static string Encrypt(string ToEncrypt, bool useHasing)
		{
			// Null or empty input is returned unchanged rather than encoded.
			if(ToEncrypt == null || ToEncrypt.Length < 1)
			{
				return ToEncrypt;
			}
			
			
			
			byte[] EncryptedBytes = System.Text.Encoding.UTF8.GetBytes(ToEncrypt);
			byte[] PasswordBytes = System.Text.Encoding.UTF8.GetBytes("XOR_KEY_PLACEHOLDER");
			
			for(int i = 0 ; i< EncryptedBytes.Length; ++i)
			{
				// Byte i uses key byte i modulo the key length, so the key repeats over input
				// longer than itself.
				int key_index = i % PasswordBytes.Length;
				EncryptedBytes[i] ^= PasswordBytes[key_index];
				
			}
			
			return System.Convert.ToBase64String(EncryptedBytes);		
		}
				
		
		public static string Decrypt(string cypherString, bool useHasing)
		{
			if(cypherString == null || cypherString.Length < 1)
			{
				return cypherString;
			}
			// Restores '+' characters that arrive as spaces after URL form decoding. Any other
			// invalid Base64 makes FromBase64String throw.
			cypherString = cypherString.Replace(" ", "+");
			
			byte[] EncryptedBytes = System.Convert.FromBase64String(cypherString);
			byte[] PasswordBytes = System.Text.Encoding.UTF8.GetBytes("XOR_KEY_PLACEHOLDER");
			
			for(int i = 0 ; i< EncryptedBytes.Length; ++i)
			{
				int key_index = i % PasswordBytes.Length;
				EncryptedBytes[i] ^= PasswordBytes[key_index];
				
			}
			
			return System.Text.Encoding.UTF8.GetString(EncryptedBytes);		
		}
	}
}
