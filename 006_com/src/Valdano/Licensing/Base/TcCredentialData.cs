/*
 * Holds one user-defined text string that any caller can read but only this class can assign.
 */
namespace Valdano.Licensing.Base
{
	public class TcCredentialData
	{
		private string userDefinedText;

		public string UserDefinedText
		{
			get
			{
				return userDefinedText;
			}
			private set
			{
				userDefinedText = value;
			}
		}
	}
}
