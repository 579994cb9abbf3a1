/*
 * Finds dictionary words in a character array by walking a trie of DicInitializer<T> nodes,
 * returning one match per ConcatStub call until it returns null at the end of the text.
 * NextLongestWord does leftmost-longest matching: from each start it follows branches, remembers
 * the last node whose status is 2 as a pending match, and returns at once on status 3 or when the
 * branch runs out. CheckBoundary then rejects a match whose ASCII edge character is the same kind,
 * letter or digit, as its neighbour in the text, and ConcatStub keeps scanning past rejected ones.
 * Position, start and matched value persist between calls, so one instance serves a single pass.
 */
using MusicTag.Filters;
using MusicTagWinApp.Consumers;

namespace MusicTag.Tasks {
    class ObjectPoolTask<T> {
        /// <summary>
        /// Start index of the most recently returned word, read by callers to locate it in the
        /// text.
        /// </summary>
        public int _InterceptorInitializer;
        /// <summary>
        /// Start of the candidate word currently being extended; position runs ahead of it.
        /// </summary>
        int wordStart;
        int position;
        
        /// <summary>
        /// Together with pendingLength, holds the longest status-2 match found so far from
        /// wordStart.
        /// </summary>
        bool hasPending;
        DicInitializer<T> root;
        char[] text;
        string word;
        int pendingLength;
        /// <summary>
        /// Value from PopStub for the last matched node; InstantiateStub returns it, and it is
        /// default(T) before any match.
        /// </summary>
        T current;
        DicInitializer<T> node;
        int? offset;
        
        public ObjectPoolTask (DicInitializer<T> item, string counter)
        {
            this.text = counter.ToCharArray();
            this.root = item;
            this.node = item;
        }

        /// <summary>
        /// Keeps the caller's array rather than copying it, unlike the string overload.
        /// </summary>
        public ObjectPoolTask (DicInitializer<T> ident, char[] reg)
        {
            this.text = reg;
            this.root = ident;
            this.node = ident;
        }

        /// <summary>
        /// Returns "" to reject a match, else the match unchanged. With text "cat1" and match "at"
        /// at 1, 'a' and the preceding 'c' are both letters, so it is rejected; an edge character
        /// of 127 or above is never rejected on that side.
        /// </summary>
        string CheckBoundary(string reference)
        {
            if (reference == null || reference == "") return reference;

            char value = reference[0];
            if (value < 127 && this._InterceptorInitializer > 0)
            {
                if (IsSameKind(value, text[_InterceptorInitializer - 1])) return "";
            }

            // For a one-character match the same character is checked against both neighbours.
            if (reference.Length > 1)
            {
                value = reference[reference.Length - 1];
            }

            if (value < 127 && this._InterceptorInitializer + reference.Length < this.text.Length)
            {
                if (IsSameKind(value, text[_InterceptorInitializer + reference.Length])) return "";
            }

            return reference;
        }

        bool IsSameKind(char first, char second)
        {
            if (FactoryInitializer.CollectStub(first) && FactoryInitializer.CollectStub(second))
            { 
                return true;
            }
            if (FactoryInitializer.NewStub(first) && FactoryInitializer.NewStub(second))
            { 
                return true;
            }
            return false;
        }

        /// <summary>
        /// An empty result from CheckBoundary sends it back for the next match; null means the text
        /// is exhausted. Scanning resumes after the rejected match, so positions inside it are not
        /// retried as starts.
        /// </summary>
        public string ConcatStub ()
        {
            string str = null;
            do
            {
                str = null;
                str = NextLongestWord();
                str = CheckBoundary(str);
            } while ("".Equals(str));
            return str;
        }

        string NextOverlappingWord()
        {
            while (this.position < this.text.Length)
            {
                if (!this.offset.HasValue)
                {
                    this.node = this.node.getBranch(this.text[this.position]);
                }
                if (this.node == null)
                {
                    this.node = this.root;
                    this.position++;
                    continue;
                }
                int end = this.position + (this.offset.HasValue ? this.offset.Value : 0);
                for (; end < this.text.Length; end++)
                {
                    if (end > this.position)
                    {
                        this.node = this.node.getBranch(this.text[end]);
                    }
                    if (this.node == null)
                    {
                        this.node = this.root;
                        this.position++;
                        this.offset = null;
                        return "";
                    }
                    switch (this.node.ForgotStub())
                    {
                        case 2:
                            this._InterceptorInitializer = this.position;
                            this.current = this.node.PopStub();
                            this.offset = end - this.position + 1;
                            return new string(this.text, this.position, end - this.position + 1);
                        case 3:
                            this._InterceptorInitializer = this.position;
                            this.current = this.node.PopStub();
                            this.node = this.root;
                            this.offset = null;
                            this.position++;
                            return new string(this.text, this.position - 1, end - this.position + 2);
                    }
                }
                this.position++;
                this.node = this.root;
                this.offset = null;
                return "";
            }
            return null;
        }

        string NextLongestWord ()
        {
            // Runs one step past the end, where node is forced to null so a pending match ending
            // at the last character is still returned.
            while (this.position < this.text.Length + 1)
            {
                if (this.position != this.text.Length)
                {
                    this.node = this.node.getBranch(this.text[this.position]);
                }
                else
                {
                    this.node = null;
                }
                // No branch: either emit the pending match and resume right after it, or, with
                // none pending, restart one character after the previous start (position is reset
                // to wordStart and incremented below).
                if (this.node == null)
                {
                    this.node = this.root;
                    if (this.hasPending)
                    {
                        this._InterceptorInitializer = this.wordStart;
                        this.word = new string(this.text, this.wordStart, this.pendingLength);
                        if (this.word.Length != 0)
                        {
                            this.position = this.wordStart + this.pendingLength;
                            this.wordStart = this.position;
                        }
                        else
                        {
                            this.wordStart++;
                            this.position = this.wordStart;
                        }
                        this.hasPending = false;
                        return this.word;
                    }
                    this.position = this.wordStart;
                    this.wordStart++;
                }
                else
                {
                    // Example: if the node for "ab" reports 2 and the node for "abc" reports
                    // neither 2 nor 3, text "abcx" records pending "ab", finds no branch at 'x',
                    // and returns "ab" with scanning resuming at 'c'.
                    byte b = this.node.ForgotStub();
                    if (b == 2)
                    {
                        this.hasPending = true;
                        this.pendingLength = (this.position - this.wordStart) + 1;
                        this.current = this.node.PopStub();
                    }
                    else if (b == 3)
                    {
                        this._InterceptorInitializer = this.wordStart;
                        this.word = new string(this.text, this.wordStart, this.position - this.wordStart + 1);
                        string result = this.word;
                        this.current = this.node.PopStub();
                        this.node = this.root;
                        this.hasPending = false;
                        if (result.Length > 0)
                        {
                            this.position++;
                            this.wordStart = this.position;
                        }
                        else
                        {
                            this.position = this.wordStart + 1;
                        }
                        return this.word;
                    }
                }
                this.position++;
            }
            this.pendingLength += this.text.Length;
            return null;
        }

        public T InstantiateStub()
        {
            return this.current;
        }
    }
}
