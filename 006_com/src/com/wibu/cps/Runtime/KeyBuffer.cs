/*
 * Holds a key byte array that the constructor allocates as FieldTag.Size zero bytes; SetKeyBytes
 * can replace it with any array, of any length.
 */
namespace com.wibu.cps.Runtime
{
	public class KeyBuffer
	{
		private byte[] keyBytes;

		[System.Runtime.CompilerServices.SpecialName]
		public byte[] GetKeyBytes()
		{
			return keyBytes;
		}

		public KeyBuffer()
		{
			SetKeyBytes(new byte[FieldTag.Size]);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void SetKeyBytes(byte[] value)
		{
			keyBytes = value;
		}
	}
}
