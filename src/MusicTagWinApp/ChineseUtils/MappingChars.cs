/*
 * Serializable pair of mapped characters and "key=value" phrase lines, read by
 * FilterMapperStructBuilder.
 */
using System;
using System.Windows.Forms;

namespace MusicTagWinApp.ChineseUtils;

[Serializable]
internal class MappingChars
{
	public string chars;

	public string[] lexemics;
}
