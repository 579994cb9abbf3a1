using System;
using System.Linq;
using MusicTag.Templates;
using MusicTag.Serialization;

using static MusicTag.Templates.RulePrinterTemplate;

namespace MusicTagWinApp.Dictionaries
{
    /// <summary>
    /// Scanner over a char array. It walks the trie from the root and returns one whole-word match
    /// per call, preferring the longest.
    /// </summary>
    class InitializerError<T>
    {
        /// <summary>
        /// Start index of the last match. LoginIssuer reads it to find the neighbouring characters.
        /// </summary>
        public int _ProcessError;
        /// <summary>
        /// Start of the current match attempt.
        /// </summary>
        private int _StateError;

        /// <summary>
        /// pos
        /// </summary>
        private int m_StrategyError;

        /// <summary>
        /// scan hit
        /// </summary>
        private bool m_RefError;

        /// <summary>
        /// state
        /// </summary>
        private TokenError<T> _ConnectionError;
        /// <summary>
        /// id
        /// </summary>
        private char[] getterError;

        /// <summary>
        /// cur str
        /// </summary>
        private string m_FacadeError;
        /// <summary>
        /// curlen
        /// </summary>
        private int valError;

        #region "init"
        /// <summary>
        /// Value of the last match found. It is set before LoginIssuer has a chance to reject that
        /// match.
        /// </summary>
        private T _ContainerError;
        private TokenError<T> _ExpressionError;
        /// <summary>
        /// Length of the prefix ExcludeIssuer has already reported. Null means start at the current
        /// position.
        /// </summary>
        private int? _ImporterError;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public InitializerError(TokenError<T> config, String vis)
        {
            // A null vis throws here.
            this.getterError = vis.ToCharArray();
            this._ConnectionError = config;
            this._ExpressionError = this._ConnectionError;
        }

        public InitializerError(TokenError<T> info, char[] counter)
        {
            // The array is kept, not copied, so later changes to it are seen by the scan.
            this.getterError = counter;
            this._ConnectionError = info;
            this._ExpressionError = this._ConnectionError;
        }
        #endregion
        //
        // Description: check whether current found string is adjacent to
        // simillar charactor. For instance, while input scanning, current
        // string is found as "both", but its adjacent charactor should be
        // correct if it is "spot", because adjacent charactor is "s" that is
        // concatenated of "spot". It means current found "both" should
        // be dropped.
        // 
        // Parameters: 
        //  - config: current string
        // Return:
        //  - return config string if current input string is no adjacent to
        //    simillar charactor.
        //  - return empty string if current input string is adjacent to simillar
        //    charactor.
        //
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string LoginIssuer(string config)
        {
            if (config == null || config == "")
            {
                return config;
            }
            // Only ASCII edge characters are checked, so a match that starts or ends in a
            // full-width character is never rejected. Example: in "spots", a match "pot" at index
            // 1 is dropped because 's' comes before 'p'.
            char a = config[0];
            if (a < 127 &&
                _ProcessError > 0 &&
                this.ResolveIssuer(a, getterError[_ProcessError - 1]))
            {
                return "";
            }

            char b = a;
            if (config.Length > 1)
            {
                b = config[config.Length - 1];
            }
            // The bounds check keeps the look-ahead inside the array. A match that ends the input
            // has no right neighbour. Example: in "bothers", "both" is dropped because 'e' follows
            // 'h'.
            if (b < 127 &&
                _ProcessError +
                config.Length < getterError.Length &&
                this.ResolveIssuer(b,
                getterError[_ProcessError + config.Length]))
            {
                return "";
            }

            return config;
        }

        //
        // Description: 
        //  - verify very next character from current position, aggregate the 2
        //  - types of check methods.
        // Parameters:
        //  - v : current character
        //  - visitor: very next character of current character.
        // Return
        // - return true if conditions are matched.
        //
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ResolveIssuer(char v, char visitor)
        {
            // verify whether v and visitor are both letters
            if (CallIssuer(v) && RulePrinterTemplate.CallIssuer(visitor))
            {
                // Letter classes ignore width and case, so 'a' next to a full-width 'B' counts as
                // joined.
                return true;
            }

            // veirfy wether v and visitor are digits.
            if (DisableIssuer(v)
                && DisableIssuer(visitor))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Scans for the next matched string that is not joined to
        /// adjacent letters or digits.
        /// </summary>
        /// <returns>
        /// string that is already scanned, or null at the end of the input.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string FillIssuer()
        {
            // SetupIssuer returns null only at the end of input; LoginIssuer passes it through
            // unchanged and the loop ends. An empty string means the candidate was joined to a
            // neighbour, so scanning goes on.
            string res = null;
            do
            {
                res = this.SetupIssuer();
                // Must run right after SetupIssuer, while _ProcessError still holds this match's
                // start.
                res = this.LoginIssuer(res);

            } while ("".Equals(res));
            return res;
        }

        /// <summary>
        /// Scan variant that also reports every shorter word on the path, not only the longest.
        /// Returns "" when nothing matches from the current start, and null at the end of input.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string ExcludeIssuer() {
            while (m_StrategyError < getterError.Length)
            {
                // When resuming after a prefix match, _ExpressionError already sits on that node,
                // so the character is not looked up again.
                if (!_ImporterError.HasValue)
                {
                    _ExpressionError = _ExpressionError.getBranch(getterError[m_StrategyError]);
                }
                if (null == _ExpressionError)
                {
                    _ExpressionError = _ConnectionError;
                    m_StrategyError++;
                    continue;
                }
                else
                {
                    // Resumes one past the prefix already reported. For example, start 2 with a
                    // 3-character prefix resumes at index 5.
                    for (int a = m_StrategyError + ((_ImporterError == null)?0 : (int)_ImporterError); a < getterError.Length; a++)
                    {
                        if (a > m_StrategyError)
                        {
                            // retrieve the child node for a single character
                            _ExpressionError = _ExpressionError.getBranch(getterError[a]);
                        }
                        // no child node for this character
                        if (null == _ExpressionError)
                        {
                            _ExpressionError = _ConnectionError;
                            m_StrategyError++;
                            _ImporterError = null;
                            return "";
                        }

                        switch (_ExpressionError.AwakeIssuer())
                        {
                            case 2:
                                {
                                    _ProcessError = m_StrategyError;
                                    _ContainerError = _ExpressionError.PushIssuer();
                                    // The length is kept so the next call continues deeper from
                                    // this node instead of restarting.
                                    _ImporterError = a - m_StrategyError + 1;
                                    return new string(getterError,
                                        m_StrategyError, a - m_StrategyError + 1);
                                }
                            // m_StrategyError is advanced before the string is built, so the start
                            // is m_StrategyError - 1. With start 2 and a = 4, the length is 4 - 3
                            // + 2 = 3.
                            case 3:
                                {
                                    _ProcessError = m_StrategyError;
                                    _ContainerError = _ExpressionError.PushIssuer();
                                    _ExpressionError = _ConnectionError;
                                    _ImporterError = null;
                                    m_StrategyError++;
                                    return new string(getterError,
                                        m_StrategyError - 1, a - m_StrategyError + 2);
                                }
                        }

                    }
                    // The input ran out inside a word, so that word is dropped and the scan
                    // retries from the next start.
                    m_StrategyError++;
                    _ExpressionError = _ConnectionError;
                    _ImporterError = null;
                    return "";
                }
            }
            return null;
        }
        //
        // Description:
        //  - retrieve a single word based on the trie, preferring the longest
        //    match from the current start position.
        // Return:
        // - the matched string, or null at the end of the charactor list
        #region
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string SetupIssuer()
        {
            // Runs one step past the end so that a pending shorter word is still returned when the
            // input stops mid-path.
            while (m_StrategyError < getterError.Length + 1)
            {
                if (m_StrategyError == getterError.Length)
                {
                    // Forces the "no branch" path at the end of input.
                    this._ExpressionError = null;
                }
                else
                {
                    _ExpressionError = _ExpressionError.getBranch(getterError[m_StrategyError]);
                }

                if (_ExpressionError == null) {
                    this._ExpressionError = this._ConnectionError;
                    // A shorter word was seen on this path. It is returned, and the scan resumes
                    // right after it.
                    if (m_RefError)
                    { // 기존 목록 경로 내의 스캔으로 결과 값 얻음
                        this._ProcessError = this._StateError;
                        this.m_FacadeError = new string(this.getterError, this._StateError, this.valError);
                        if (this.m_FacadeError.Length == 0)
                        {
                            this._StateError++;
                            this.m_StrategyError = this._StateError;
                        }
                        else {
                            this.m_StrategyError = this._StateError + this.valError;
                            this._StateError = this.m_StrategyError;
                        }
                        this.m_RefError = false;
                        return this.m_FacadeError;
                    }
                    else
                    {// 새 입력 목록 위치에서 시작 문자부터 스캔
                        // No word starts here. The increment at the bottom of the loop then moves
                        // m_StrategyError onto the new _StateError.
                        this.m_StrategyError = this._StateError;
                        this._StateError++;
                    }
                }
                else
                {
                    switch (this._ExpressionError.AwakeIssuer())
                    {
                        case 2:
                            {
                                // A word ends here but longer words continue through this node.
                                // The match is remembered and reading continues in search of a
                                // longer one.
                                this.m_RefError = true;
                                this.valError = this.m_StrategyError - this._StateError + 1;
                                this._ContainerError = this._ExpressionError.PushIssuer();
                                // continue from later postion
                                break;
                            }
                        case 3:
                            {
                                // State 3 has no longer word below it, so this match is final and
                                // replaces any pending shorter one.
                                this._ProcessError = this._StateError;
                                this.m_FacadeError = new string(this.getterError, this._StateError, this.m_StrategyError - this._StateError + 1);
                                String var = this.m_FacadeError;
                                this._ContainerError = this._ExpressionError.PushIssuer();
                                this._ExpressionError = this._ConnectionError;
                                this.m_RefError = false;
                                if (var.Length > 0)
                                {
                                    this.m_StrategyError++;
                                    this._StateError = this.m_StrategyError;
                                }
                                else
                                {// 문자열 반환 길이가 0
                                    this.m_StrategyError = this._StateError + 1;
                                }
                                return this.m_FacadeError;
                            }
                    }
                }
                this.m_StrategyError++;
            }
            valError += getterError.Length;
            // From now on m_StrategyError stays at Length + 1, so every further call returns null.
            return null;
        }
        #endregion
        //
        // Description:
        //  Retrieve the value attached to the last matched string
        //
        // Parameters:
        // - void
        // Return:
        // - attached value
        //
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public T DeleteIssuer()
        {
            // Meaningful only after FillIssuer has returned a string. After a null it may still
            // hold the value of a rejected match.
            return this._ContainerError;
        }
    }

}
