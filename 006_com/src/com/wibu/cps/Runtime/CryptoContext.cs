/*
 * Groups a key buffer and an options object. The constructor creates a fresh instance of each, so
 * neither getter returns null unless a setter later stores null.
 */
namespace com.wibu.cps.Runtime
{
	public class CryptoContext
	{
		private KeyBuffer keyBuffer;

		private Options settings;

		[System.Runtime.CompilerServices.SpecialName]
		public KeyBuffer GetKeyBuffer()
		{
			return keyBuffer;
		}

		public CryptoContext()
		{
			SetKeyBuffer(new KeyBuffer());
			SetSettings(new Options());
		}

		[System.Runtime.CompilerServices.SpecialName]
		public Options GetSettings()
		{
			return settings;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void SetSettings(Options value)
		{
			settings = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void SetKeyBuffer(KeyBuffer value)
		{
			keyBuffer = value;
		}
	}
}
