/*
 * Scores how alike two strings are from their edit distance, ignoring letter case. RestartValue
 * fills the distance table, DeleteValue picks each cell's cheapest step, and ManageValue turns the
 * distance into a score from 0 to 1. AwakeValue retries against each part of a delimited list when
 * the whole-string score is low.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace MusicTagWinApp.Consumers;

internal class InitializerQueueConsumer
{
	/// <summary>
	/// Returns how many single-character inserts, deletes and substitutions turn res into caller.
	/// If one side is empty, the result is the other side's length.
	/// </summary>
	private static int RestartValue(string res, string caller)
	{
		int sourceLength = res.Length;
		int targetLength = caller.Length;
		if (sourceLength == 0)
		{
			return targetLength;
		}
		if (targetLength == 0)
		{
			return sourceLength;
		}
		int[,] distances = new int[sourceLength + 1, targetLength + 1];
		for (int i = 0; i <= sourceLength; i++)
		{
			distances[i, 0] = i;
		}
		for (int j = 0; j <= targetLength; j++)
		{
			distances[0, j] = j;
		}
		for (int k = 1; k <= sourceLength; k++)
		{
			char sourceChar = res[k - 1];
			for (int l = 1; l <= targetLength; l++)
			{
				char targetChar = caller[l - 1];
				// Characters whose codes differ by exactly 32, such as 'A' and 'a', match at no
				// cost.
				int cost = ((sourceChar == targetChar || sourceChar == targetChar + 32 || sourceChar + 32 == targetChar) ? 0 : 1);
				distances[k, l] = DeleteValue(distances[k - 1, l] + 1, distances[k, l - 1] + 1, distances[k - 1, l - 1] + cost);
			}
		}
		return distances[sourceLength, targetLength];
	}

	/// <summary>
	/// Returns the smallest of the three costs. For example, (3, 2, 4) gives 2 and (3, 2, 1) gives
	/// 1.
	/// </summary>
	private static int DeleteValue(int init_length, int size_attr, int template_high)
	{
		int min = ((init_length >= size_attr) ? size_attr : init_length);
		init_length = min;
		return (min >= template_high) ? template_high : init_length;
	}

	public static float ManageValue(string def, string pol)
	{
		int maxLength = Math.Max(def.Length, pol.Length);
		if (maxLength <= 0)
		{
			return 0f;
		}
		// For example, "abc" against "abd" has distance 1 over a length of 3, which gives about
		// 0.67. Two empty strings give 0.
		return 1f - (float)RestartValue(def, pol) / (float)maxLength;
	}

	public static float AwakeValue(string value, string cust)
	{
		float similarity = ManageValue(value, cust);
		// Below 0.6, the second string is split on slash, ampersand, comma, or the full-width and
		// ideographic commas. Each non-blank part is scored, less 0.01, and the best score wins if
		// it is higher.
		if (similarity < 0.6f)
		{
			try
			{
				Regex regex = new Regex("[/&,]|，|、");
				List<string> list = Enumerable.ToList(regex.Split(cust));
				if (list.Count > 1)
				{
					list.RemoveAll((string t) => string.IsNullOrWhiteSpace(t));
					if (list.Count > 1)
					{
						foreach (string item in list)
						{
							similarity = Math.Max(ManageValue(value, item) - 0.01f, similarity);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("getSimilarityRadio error:" + ex.Message);
			}
		}
		return similarity;
	}
}
