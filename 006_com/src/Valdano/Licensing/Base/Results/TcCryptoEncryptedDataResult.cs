/*
 * Challenge-response result whose encrypted bytes are public to read but can be assigned only
 * inside the class.
 */
namespace Valdano.Licensing.Base.Results
{
	public class TcCryptoEncryptedDataResult : TcChallengeResponseBaseResult
	{
		private byte[] encryptedData;

		public byte[] EncryptedData
		{
			get
			{
				return encryptedData;
			}
			private set
			{
				encryptedData = value;
			}
		}
	}
}
