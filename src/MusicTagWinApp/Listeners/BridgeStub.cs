/*
 * Scans a character array for phrases stored in a trie of ListenerDescriptorAdapter<T> nodes and
 * yields one match per call. Nodes are reached with getBranch(char), report a status byte through
 * LogoutPredicate and carry a value from StartPredicate. Status 2 marks a match that a longer one
 * may extend, and status 3 marks a match that is returned at once. RatePredicate drives the scan
 * through ValidatePredicate, which finds the longest match from a start, and QueryPredicate, which
 * filters the results. After each match, m_RepositoryStub holds its start index and AssetPredicate
 * its value.
 */
using System;
using MusicTag.Serialization;
using MusicTagWinApp.Adapter;

namespace MusicTagWinApp.Listeners;

internal class BridgeStub<T>
{
	public int m_RepositoryStub;

	/// <summary>
	/// Start index of the current attempt in ValidatePredicate; a failed attempt moves it on by
	/// one.
	/// </summary>
	private int collectionStub;

	private int m_PrinterStub;

	/// <summary>
	/// Set once a status-2 node has been passed in this attempt, so that a later dead end returns
	/// that match instead of retrying.
	/// </summary>
	private bool _ProductStub;

	private ListenerDescriptorAdapter<T> baseStub;

	private char[] m_StateStub;

	private string _CandidateStub;

	/// <summary>
	/// Length of the pending status-2 match.
	/// </summary>
	private int m_InitializerStub;

	private T strategyStub;

	private ListenerDescriptorAdapter<T> filterStub;

	/// <summary>
	/// Used only by ResolvePredicate: the length already matched from m_PrinterStub, so the next
	/// call walks on from there instead of from the root.
	/// </summary>
	private int? _PoolStub;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public BridgeStub(ListenerDescriptorAdapter<T> reference, string cfg)
	{
		// This overload copies the string, while the char[] overload below keeps the caller's
		// array.
		m_StateStub = cfg.ToCharArray();
		baseStub = reference;
		filterStub = reference;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public BridgeStub(ListenerDescriptorAdapter<T> i, char[] counter)
	{
		m_StateStub = counter;
		baseStub = i;
		filterStub = i;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private string QueryPredicate(string key)
	{
		// Rejects a match (returns "") when its first character and the one before it, or its last
		// character and the one after it, are both letters or both digits. An end is checked only
		// when its character is below 127, so "ab" inside "xaby" is dropped.
		if (key == null || key == "")
		{
			return key;
		}
		char c2 = key[0];
		// The check m_RepositoryStub > 0 guards the index, because a match at position 0 has no
		// left neighbour.
		if (c2 < '\u007f' && m_RepositoryStub > 0 && DefinePredicate(c2, m_StateStub[m_RepositoryStub - 1]))
		{
			return "";
		}
		char c = (key.Length <= 1) ? c2 : key[key.Length - 1];
		if (c < '\u007f' && m_RepositoryStub + key.Length < m_StateStub.Length && DefinePredicate(c, m_StateStub[m_RepositoryStub + key.Length]))
		{
			return "";
		}
		return key;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private bool DefinePredicate(char i, char second)
	{
		if (IteratorStubSerializer.DestroyPredicate(i) && IteratorStubSerializer.DestroyPredicate(second))
		{
			return true;
		}
		return IteratorStubSerializer.SetupPredicate(i) && IteratorStubSerializer.SetupPredicate(second);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public string RatePredicate()
	{
		// Loops until a match survives QueryPredicate. A null from ValidatePredicate is not equal
		// to "", so it ends the loop and means there are no more matches.
		string text;
		do
		{
			text = ValidatePredicate();
			text = QueryPredicate(text);
		}
		while ("".Equals(text));
		return text;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private string ResolvePredicate()
	{
		while (m_PrinterStub < m_StateStub.Length)
		{
			if (!_PoolStub.HasValue)
			{
				filterStub = filterStub.getBranch(m_StateStub[m_PrinterStub]);
			}
			if (filterStub == null)
			{
				filterStub = baseStub;
				m_PrinterStub++;
				continue;
			}
			for (int num3 = m_PrinterStub + (_PoolStub.HasValue ? _PoolStub.Value : 0); num3 < m_StateStub.Length; num3++)
			{
				if (num3 > m_PrinterStub)
				{
					filterStub = filterStub.getBranch(m_StateStub[num3]);
				}
				if (filterStub == null)
				{
					filterStub = baseStub;
					m_PrinterStub++;
					_PoolStub = null;
					return "";
				}
				byte b = filterStub.LogoutPredicate();
				if (b == 2)
				{
					m_RepositoryStub = m_PrinterStub;
					strategyStub = filterStub.StartPredicate();
					_PoolStub = num3 - m_PrinterStub + 1;
					return new string(m_StateStub, m_PrinterStub, num3 - m_PrinterStub + 1);
				}
				if (b == 3)
				{
					m_RepositoryStub = m_PrinterStub;
					strategyStub = filterStub.StartPredicate();
					filterStub = baseStub;
					_PoolStub = null;
					m_PrinterStub++;
					// m_PrinterStub was already advanced, so the −1 start and +2 length still span
					// the old start through num3.
					return new string(m_StateStub, m_PrinterStub - 1, num3 - m_PrinterStub + 2);
				}
			}
			m_PrinterStub++;
			filterStub = baseStub;
			_PoolStub = null;
			return "";
		}
		return null;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private string ValidatePredicate()
	{
		// Runs one step past the last character, so that a status-2 match pending at the end of
		// the input is still returned.
		while (m_PrinterStub < m_StateStub.Length + 1)
		{
			if (m_PrinterStub != m_StateStub.Length)
			{
				filterStub = filterStub.getBranch(m_StateStub[m_PrinterStub]);
			}
			else
			{
				filterStub = null;
			}
			if (filterStub == null)
			{
				filterStub = baseStub;
				if (_ProductStub)
				{
					m_RepositoryStub = collectionStub;
					_CandidateStub = new string(m_StateStub, collectionStub, m_InitializerStub);
					if (_CandidateStub.Length != 0)
					{
						// Resumes right after the match. For example, in "abc" a pending "ab"
						// followed by a dead end at 'c' returns "ab" and restarts at index 2.
						m_PrinterStub = collectionStub + m_InitializerStub;
						collectionStub = m_PrinterStub;
					}
					else
					{
						collectionStub++;
						m_PrinterStub = collectionStub;
					}
					_ProductStub = false;
					return _CandidateStub;
				}
				// No match from this start: together with the increment at the loop's end, both
				// indices move to the next start.
				m_PrinterStub = collectionStub;
				collectionStub++;
			}
			else
			{
				byte b = filterStub.LogoutPredicate();
				if (b == 2)
				{
					_ProductStub = true;
					m_InitializerStub = m_PrinterStub - collectionStub + 1;
					strategyStub = filterStub.StartPredicate();
				}
				else if (b == 3)
				{
					// A status-3 node ends the match at once, even if a longer phrase could
					// follow.
					m_RepositoryStub = collectionStub;
					_CandidateStub = new string(m_StateStub, collectionStub, m_PrinterStub - collectionStub + 1);
					string text = _CandidateStub;
					strategyStub = filterStub.StartPredicate();
					filterStub = baseStub;
					_ProductStub = false;
					if (text.Length > 0)
					{
						m_PrinterStub++;
						collectionStub = m_PrinterStub;
					}
					else
					{
						m_PrinterStub = collectionStub + 1;
					}
					return _CandidateStub;
				}
			}
			m_PrinterStub++;
		}
		m_InitializerStub += m_StateStub.Length;
		return null;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public T AssetPredicate()
	{
		// Returns the value of the last match, which later dead ends do not clear; before any
		// match it is default(T).
		return strategyStub;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal static bool QueryVal()
	{
		return true;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal static bool ResolveVal()
	{
		return false;
	}
}
