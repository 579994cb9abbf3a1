/*
 * Classifies characters for the phrase matcher as letters (ASCII a–z and A–Z, plus the ranges
 * 65313–65338 and 65345–65370) or digits (ASCII 0–9, plus 65296–65305). The range bounds are
 * static fields set once in the static constructor. The same constructor also fills a 65536-entry
 * table that folds each of those ranges onto lowercase ASCII letters or ASCII digits.
 * BridgeStub.DefinePredicate calls both tests to decide whether two neighbouring characters belong
 * to one word or one number.
 */
using MusicTagWinApp.Properties;
using MusicTagWinApp.Structs;

namespace MusicTag.Serialization
{
	internal class IteratorStubSerializer
	{
		public static readonly int m_ListenerStub;

		public static readonly int _ComparatorStub;

		public static readonly int m_AccountStub;

		public static readonly int m_InfoStub;

		public static readonly int m_ModelStub;

		public static readonly int _ProducerStub;

		public static readonly int requestStub;

		public static readonly int _DicStub;

		public static readonly int _DecoratorStub;

		public static readonly int m_PredicateStub;

		public static readonly int _ErrorStub;

		public static readonly int attributeStub;

		private static readonly char[] m_SpecificationStub;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static IteratorStubSerializer()
		{
			// Each pair of inclusive bounds below goes with the offset that the table loop
			// subtracts from that range.
			m_ListenerStub = 65345;
			_ComparatorStub = 65370;
			m_AccountStub = 65248;
			m_InfoStub = 65313;
			m_ModelStub = 65338;
			_ProducerStub = 65216;
			requestStub = 65;
			_DicStub = 90;
			// This offset is negative, so subtracting it adds 32: 65..90 become 97..122.
			_DecoratorStub = -32;
			m_PredicateStub = 65296;
			_ErrorStub = 65305;
			attributeStub = 65248;
			// Entry n holds n shifted by its range's offset, or n itself outside every range. For
			// example, 65345 − 65248 = 97, 65313 − 65216 = 97, 65 − (−32) = 97 and 65296 − 65248 =
			// 48.
			m_SpecificationStub = new char[65536];
			for (int num2 = 0; num2 < m_SpecificationStub.Length; num2++)
			{
				if (num2 >= m_ListenerStub && num2 <= _ComparatorStub)
				{
					m_SpecificationStub[num2] = (char)(num2 - m_AccountStub);
				}
				else if (num2 >= m_InfoStub && num2 <= m_ModelStub)
				{
					m_SpecificationStub[num2] = (char)(num2 - _ProducerStub);
				}
				else if (num2 >= requestStub && num2 <= _DicStub)
				{
					m_SpecificationStub[num2] = (char)(num2 - _DecoratorStub);
				}
				else if (num2 >= m_PredicateStub && num2 <= _ErrorStub)
				{
					m_SpecificationStub[num2] = (char)(num2 - attributeStub);
				}
				else
				{
					m_SpecificationStub[num2] = (char)num2;
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool DestroyPredicate(char def)
		{
			// Returns true for every character the table would turn into a lowercase ASCII letter:
			// a–z, A–Z (65–90) and the two high ranges. Digits and everything else return false.
			if (def >= 'a' && def <= 'z')
			{
				return true;
			}
			if ((def >= m_ListenerStub && def <= _ComparatorStub) || (def >= m_InfoStub && def <= m_ModelStub))
			{
				return true;
			}
			if (def < requestStub)
			{
				return false;
			}
			return def <= _DicStub;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool SetupPredicate(char reference)
		{
			// Returns true for 0–9 and for 65296–65305, the range the table folds onto ASCII
			// digits. Any other character below 65296 fails the early check.
			if (reference >= '0' && reference <= '9')
			{
				return true;
			}
			if (reference < m_PredicateStub)
			{
				return false;
			}
			return reference <= _ErrorStub;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IteratorStubSerializer()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool InstantiateVal()
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool PublishVal()
		{
			return false;
		}
	}
}
