/*
 * Holds a single unsigned counter that starts at zero and is read and written through plain
 * accessors.
 */
namespace com.wibu.cps.Runtime
{
	public class CounterState2
	{
		private uint counter;

		public CounterState2()
		{
			SetCounter(0u);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void SetCounter(uint value)
		{
			counter = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public uint GetCounter()
		{
			return counter;
		}
	}
}
