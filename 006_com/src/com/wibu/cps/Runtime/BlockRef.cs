/*
 * Couples an integer handle with the bit reader it belongs to; only the constructor sets them,
 * because both setters are private.
 */
namespace com.wibu.cps.Runtime
{
	public struct BlockRef
	{
		private int handleId;

		private IBitReader source;

		[System.Runtime.CompilerServices.SpecialName]
		public int GetHandleId()
		{
			return handleId;
		}

		[System.Runtime.CompilerServices.SpecialName]
		private void SetHandleId(int value)
		{
			handleId = value;
		}

		public BlockRef(int handle, IBitReader reader)
		{
			// Assigning default first gives every field a value, which a struct constructor needs
			// before it can call the instance setters below.
			this = default(BlockRef);
			SetSource(reader);
			SetHandleId(handle);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public IBitReader GetSource()
		{
			return source;
		}

		[System.Runtime.CompilerServices.SpecialName]
		private void SetSource(IBitReader value)
		{
			source = value;
		}
	}
}
