/*
 * Challenge-response result whose signature bytes are public to read but can be assigned only
 * inside the class.
 */
namespace Valdano.Licensing.Base.Results
{
	public class TcCryptoSignatureResult : TcChallengeResponseBaseResult
	{
		private byte[] signature;

		public byte[] Signature
		{
			get
			{
				return signature;
			}
			private set
			{
				signature = value;
			}
		}
	}
}
