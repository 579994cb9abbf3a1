/*
 * Groups ten public string fields and two int fields into a mutable holder with an empty
 * constructor, so strings start null and ints start at zero until assigned.
 */
using System.Runtime.CompilerServices;

namespace MusicTagWinApp.Structs
{
	internal class TestsProductStruct
	{
		// Fields
		public string serverDispatcher;
		public string poolDispatcher;
		public string configDispatcher;
		public string setterDispatcher;
		public string _BridgeDispatcher;
		public string producerDispatcher;
		public string m_StructDispatcher;
		public string m_ListenerDispatcher;
		public string refDispatcher;
		public string visitorDispatcher;
		public int filterDispatcher;
		public int _StubDispatcher;


		// Methods
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TestsProductStruct()
		{
		}
	}

 
}
