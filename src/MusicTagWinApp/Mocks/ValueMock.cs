/*
 * Scans a character array for dictionary words stored in a tree of RefIdentifierLicense nodes.
 * NextGreedyWord walks the tree from each start index. It emits a word when a node reports state
 * 3, or when the walk cannot continue after a state-2 node was seen. CheckBoundary rejects ASCII
 * letter or digit matches that run into neighbouring characters of the same kind, and CalcRegistry
 * repeats both steps until a word passes or the text ends. The scan position, the match start in
 * objectMerchant and the matched value persist between calls, so one instance scans one text once.
 */
using MusicTag.Licensing;
using MusicTagWinApp.Structs;
using System.Runtime.CompilerServices;

namespace MusicTagWinApp.Mocks
{
    class ValueMock<T>
    {
        /// <summary>
        /// 特定の位置から単語を切り出すことを想定
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValueMock(RefIdentifierLicense<T> last, string result)
        {
            text = result.ToCharArray();
            root = last;
            node = last;
        }

        /// <summary>
        /// 特定の位置から単語を切り出すことを想定
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValueMock(RefIdentifierLicense<T> info, char[] token)
        {
            text = token;
            root = info;
            node = info;
        }

        /// <summary>
        /// start is where the current candidate begins and position is the character being fed to
        /// the tree; hasMatch and matchLength remember the latest state-2 node on the current walk.
        /// </summary>
        int start;
        int position;
        bool hasMatch;
        int matchLength;
        T currentValue;

        private RefIdentifierLicense<T> root;
        private RefIdentifierLicense<T> node;

        private char[] text;

        public int objectMerchant;

        private string currentWord;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string CheckBoundary(string word)
        {
            if (word == null)
                return word;

            if (word == "")
                return word;

            char c = word[0];

            // A leading ASCII character that continues a letter or digit run just before the match
            // rejects it; returning "" tells CalcRegistry to keep scanning.
            if (c < 127 && objectMerchant > 0 && IsSameKind(c, text[objectMerchant - 1]))
                return "";

            char last = word.Length > 1 ? word[word.Length - 1] : c;

            // The same check on the right: in text "cart" with word "car", 'r' is followed by the
            // letter 't', so "car" is rejected.
            if (last < 127 && objectMerchant + word.Length < text.Length && IsSameKind(last, text[objectMerchant + word.Length]))
                return "";

            return word;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsSameKind(char spec, char vis)
        {
            // Letters match letters and digits match digits, in ASCII or fullwidth form; a letter
            // next to a digit does not count as the same kind.
            if (MusicTagWinApp.Structs.DatabaseMerchant.ConcatRegistry(spec))
                if (MusicTagWinApp.Structs.DatabaseMerchant.ConcatRegistry(vis))
                    return true;
            if (MusicTagWinApp.Structs.DatabaseMerchant.ConnectRegistry(spec))
                if (MusicTagWinApp.Structs.DatabaseMerchant.ConnectRegistry(vis))
                    return true;

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string CalcRegistry()
        {
            string ret;

            do
            {
                ret = NextGreedyWord();
                ret = CheckBoundary(ret);
            }
            while ("".Equals(ret));

            return ret;
        }

        /// <summary>
        /// 最長一致探索を利用しない、単に登録されているデータの先頭から切り出す Greedy アルゴリズム
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string NextGreedyWord()
        {
            for (; position <= text.Length; position++)
            {
                // Reaching position == text.Length is treated as a failed branch, which forces any
                // pending state-2 match to be emitted at the end of the text.
                if (position != text.Length)
                {
                    node = node.getBranch(text[position]);
                }
                else
                {
                    node = null;
                }

                if (node == null)
                {
                    node = root;
                    // With nothing recorded, the candidate is dropped and the scan retries one
                    // character later; position is set to the old start so the loop increment
                    // lands it on the new start.
                    if (!hasMatch)
                    {
                        position = start;
                        start++;
                        continue;
                    }

                    objectMerchant = start;
                    currentWord = new string(text, start, matchLength);

                    if (currentWord.Length != 0)
                    {
                        // Scanning resumes right after the emitted word, so returned matches never
                        // overlap.
                        position = start + matchLength;
                        start = position;
                    }
                    else
                    {
                        start++;
                        position = start;
                    }

                    hasMatch = false;
                    return currentWord;
                }

                int state = node.PrintRegistry();

                // State 2 records the word so far and keeps walking, and a later failure emits the
                // longest one recorded. With words "ab" and "abc" on text "abx", if the "ab" node
                // reports 2, the walk fails on 'x' and returns "ab".
                if (state == 2)
                {
                    // 登録ありフラグを立てて続ける
                    hasMatch = true;
                    matchLength = position - start + 1;
                    currentValue = node.RevertRegistry();
                    continue;
                }
                else
                        if (state == 3)
                {
                    // ここで初めて単語切れ目を作る
                    objectMerchant = start;

                    // State 3 ends the word at the current character at once, without trying a
                    // longer one.
                    currentWord = new string(text, start, position - start + 1);
                    string tmp = currentWord;

                    currentValue = node.RevertRegistry();
                    node = root;
                    hasMatch = false;

                    if (tmp.Length > 0)
                    {
                        position++;
                        start = position;
                    }
                    else
                    {
                        position = start + 1;
                    }

                    return currentWord;
                }
            }

            matchLength += text.Length;
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T ComputeRegistry()
        {
            // This value is not cleared when a scan fails, so after the end of the text it still
            // holds the value of the last match.
            return currentValue;
        }
    }
}
