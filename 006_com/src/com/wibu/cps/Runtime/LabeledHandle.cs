/*
 * Pairs a ValidationMode value with a string label. A new instance starts with ValidationMode.None
 * and a null label, so readers of GetLabel must allow for null.
 */
namespace com.wibu.cps.Runtime
{
	public class LabeledHandle
	{
		private ValidationMode parentHandle;

		private string label;

		[System.Runtime.CompilerServices.SpecialName]
		public void SetParentHandle(ValidationMode value)
		{
			parentHandle = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void SetLabel(string value)
		{
			label = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public string GetLabel()
		{
			return label;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public ValidationMode GetParentHandle()
		{
			return parentHandle;
		}

		public LabeledHandle()
		{
			SetParentHandle(ValidationMode.None);
			SetLabel(null);
		}
	}
}
