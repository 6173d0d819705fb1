/*
 * Encrypts a string to Base64 text and decrypts such text back.
 */
namespace DradaRex.BO
{
	public interface ICryptography
	{
		string EncryptToBase64(string value);
		string DecryptFromBase64(string value);
	}
}
