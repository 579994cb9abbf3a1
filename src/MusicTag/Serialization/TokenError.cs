using MusicTag.Strategies;
using MusicTagWinApp.Dictionaries;
using MusicTagWinApp.Queues;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
//
// Description: Trie node holding a character, a state and
//   an associated value.

namespace MusicTag.Serialization
{
    /// <summary>
    /// Children are held in one of three forms: null when there are none, an array sorted by
    /// character, or a 65536-entry table indexed by the character itself.
    /// </summary>
    class TokenError<T> : IComparable<TokenError<T>>
    {
        /// <summary>
        /// In table form most slots are null, so readers must check entries for null.
        /// </summary>
        public TokenError<T>[] invocationError;

        private TokenError<T> _WatcherError;
        /// char data
        private char _ResolverError;
        /// attached data
        private T m_AlgoError;

        //
        // Description: fill ratio of the children array at which it is
        // replaced by a full lookup table
        private double _ProccesorError = 0.9;

        //
        // Description: state of this node
        private byte _DatabaseError = 1;

        //
        // Description: Constructor for a node without value 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TokenError()
        {

        }

        //
        // Description: Constructor for a node without value 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TokenError(char config)
        {
            this._ResolverError = config;
        }

        /// <summary>
        /// Node states: 1 is an inner node, 2 is a word end with longer words below, and 3 is a
        /// word end with none below. indexOfvis is truncated to a byte.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TokenError(char spec, int indexOfvis, T util)
        {
            this._ResolverError = spec;
            this._DatabaseError = (byte)indexOfvis;
            this.m_AlgoError = util;
        }
       


        #region
        //
        // Description: Append child node v to this node, keeping the
        // children sorted by character, or merge v into the existing
        // child with the same character.
        // 
        // Returns:
        // - Returns the child node holding the character of v.
        //
        [MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
        public TokenError<T> SortIssuer(TokenError<T> v)
        {
            // Synchronized locks this node, so concurrent inserts into the same node run one at a
            // time; inserts into different nodes do not.
            if (invocationError == null)
            { // check wether this one is new tree
                this.invocationError = new TokenError<T>[0];
            }
            int index = this.InvokeIssuer(
                v.VisitIssuer());
            if (index > -1)
            { // character already present
                // Only table form can return an index for an empty slot, because there the index
                // is the character itself.
                if (invocationError[index] == null)
                {
                    invocationError[index] = v;
                }
                _WatcherError = invocationError[index];
                // Merge rules: a word ending on an inner node turns it into state 2. A word
                // passing through a state 3 node also turns it into 2. A repeated word stays state
                // 3 and the newest value wins. 255 resets the node to inner.
                byte ott = v.AwakeIssuer();
                switch(ott)
                { // status changed
                    case 3: {
                            if (_WatcherError.AwakeIssuer() != 3)
                            {
                                _WatcherError.RemoveIssuer(2);
                            }
                            _WatcherError.LogoutIssuer(
                                v.PushIssuer());
                            break;
                        }
                    case 1: {
                            if (_WatcherError.AwakeIssuer() == 3)
                            {// 이전 단어와 겹치는 상황
                                _WatcherError.RemoveIssuer(2);
                            }
                            break;
                        }
                    case 255: {
                            _WatcherError.RemoveIssuer(1);
                            break;
                        }
                }
                return _WatcherError; // returns the node to continue appending from
            }

            // Add character position  to tree
            if (index < 0)
            {
                // 65536 * 0.9 = 58982.4, so the switch happens on the insert that finds 58983 or
                // more children.
                if (invocationError != null &&
                    invocationError.Length >= 65536d 
                    * this._ProccesorError)
                { // switch to a 65536-entry lookup table indexed by character
                    TokenError<T>[] table
                        = new TokenError<T>[65536];
                    // convert sorted array to lookup table
                    foreach (TokenError<T> tim in invocationError)
                    {
                        table[(int)tim.VisitIssuer()] = tim;
                    }
                    table[(int)v.VisitIssuer()] = v;

                    invocationError = null;
                    invocationError = table;
                }
                else {
                    // grow the sorted array by one and insert v
                    TokenError<T>[] valError
                        = new TokenError<T>[invocationError.Length + 1];
                    // BinarySearch returns the bitwise complement of the insertion point. With
                    // children 'a','c', inserting 'b' gives -2, so pos is 1.
                    int pos = -(index + 1);
                    Array.Copy(invocationError, 0, valError, 0, pos);
                    Array.Copy(invocationError, pos,
                        valError, pos + 1, invocationError.Length - pos);
                    valError[pos] = v;

                    invocationError = valError;
                }

            }
            // A new child returns v itself, while a merge returns the existing node, so callers
            // must descend through the returned node.
            return v;
        }

        //
        // Description: Find the index of the child holding the given
        // character.
        //
        // Parameters:
        // ident: character to search
        // 
        // Returns:
        // index of the child, or a negative value if not found
        ///
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int InvokeIssuer(char ident)
        {
            if (invocationError == null)
            { // no list to search
                return -1;
            }
            // A full-size array means table form: the character is its own index, even when the
            // slot is empty.
            if (invocationError.Length == 65536) {
                return ident;
            }
            // The probe node is compared by character only, through CompareTo.
            return Array.BinarySearch(invocationError, new TokenError<T>(ident));
        }

        //
        // Description: Determine whether the character exists among the children
        // Parameters:
        // key: character to search
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool RateIssuer(char key)
        {
            if (invocationError == null)
                return false;
            int index = this.InvokeIssuer(key);
            // The null check covers empty slots in table form.
            return index > -1 && invocationError[index] != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(Object spec)
        {
            // Equality and hash use only the character; state and value are ignored, consistent
            // with CompareTo.
            TokenError<T> other = spec as TokenError<T>;
            return other != null
                && this._ResolverError 
                == other._ResolverError;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            return _ResolverError;
        }

        //
        // Description: Retrieve status of node stored in tree.
        //
        // Parameters:
        // - none
        //
        // Return value:
        // - 0x01 inner node
        // - 0x02 end of a string that continues in longer strings
        // - 0x03 end of a string
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte AwakeIssuer()
        {
            return this._DatabaseError;
        }

        //
        // Description: set the status of this node.
        // 
        // Parameters:
        // - item_high: new status
        //
        // Returns:
        // - void

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveIssuer(
            int item_high)
        {
            // The cast keeps the low 8 bits, so 255 is the largest state stored unchanged.
            this._DatabaseError =
                (byte)item_high;
        }

        //
        // Description : Retreive charater data stored in node
        // 
        // Parameter:
        // - void
        //
        // Return:
        // - charater data stored in node
        [MethodImpl(MethodImplOptions.NoInlining)]
        public char VisitIssuer()
        {
            return this._ResolverError; 
        }

        //
        // Description: fetch value stored in node
        //
        // Parameters:
        // - void
        // Returns:
        // - stored value
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T PushIssuer()
        {
            return this.m_AlgoError;
        }


        //
        // Description: store the value attached to this node
        // 
        // Parameter:
        // - first: value to store
        ///
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LogoutIssuer(
            T first)
        {
            this.m_AlgoError
                = first;
        }

        //
        // Description: given value and string,
        // this method appends the string to the trie
        // and attaches the value to its last character.
        // 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PatchIssuer(
            string v,
            T reg)
        {
            // An empty v changes nothing, including this node's value.
            TokenError<T> val = this;
            for (int num = 0; num < v.Length; num++) {
                if (v.Length == num + 1)
                {
                    val.SortIssuer(new TokenError<T>(v[num], 3, reg));
                }
                else {
                    val.SortIssuer(new TokenError<T>(v[num], 1, default(T)));
                }
                // After SortIssuer a child for v[num] exists, so the index is never negative here.
                val
                    = val.invocationError[val.InvokeIssuer(v[num])];
            }
        }


        //
        // Description: comparing itself to given node by its character
        // in order to implement ordinary sort algorithm.
        // Parameters:
        // reference: target comparision to itself
        //
        // Returns:
        // - 1 if own character is greater than the reference character
        // - 0 if own character is equal to the reference character
        // - -1 if own character is smaller than the reference character
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(TokenError<T> reference)
        {
            // reference must not be null.
            if (this._ResolverError > reference._ResolverError)
            {
                return 1;
            }
            else {
                if (this._ResolverError < reference._ResolverError)
                {
                    return -1;


                }
                else
                {
                    return 0;
                }
            }
        }
        #endregion

        //
        // Description :
        // finds the child node for the given character.
        //
        // Parameter:
        // config: target character
        //
        // Result: 
        //   return is null if target character is not found
        // 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TokenError<T>
            @get(char config)
        {
            return this.getBranch(config);
        }

        ///
        // Description : finds the child node for the given character.
        // 
        // Parameters:
        // instance: charater 
        // Returns:
        // - the child node, or null
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TokenError<T> 
            getBranch(char instance)
        {

            int index = this.InvokeIssuer(instance);
            if (index < 0)
            {
                return null;
            }
            // In table form this may be null.
            return this.invocationError[index];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TokenError<T> getBranch(string key) {
            // An empty key returns this node.
            TokenError<T> var = this;
            int index = 0;
            int num = 0;
            for (;num< key.Length;num++)
            {
                index = var.InvokeIssuer(key[num]);
                if (index < 0)
                {
                    return null;
                }
                if ((var = var.invocationError[index]) == null)
                {
                    return null;
                }
            }
            return var;
        }


        //
        // Description:
        // set the scanner so that scanner can scan string and check wether
        // current string is matched.
        // 
        // Parameter:
        // setup :  target string to scan
        // Return:
        // initialized scanner
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual InitializerError<T> getWord(String setup)
        {
            return this.getWord(setup.ToCharArray());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual InitializerError<T> getWord(Char[] setup)
        {
            return new InitializerError<T>(this, setup);
        }

        //
        // Dsecription: resets the value of the target string's node.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CancelIssuer(String last)
        {
            // last must already be stored; otherwise getBranch returns null and this throws. The
            // nodes are kept, so longer words through this node still match.
            getBranch(last)._DatabaseError = 1;
            getBranch(last).m_AlgoError = default(T);
        }
        //
        // Description: replace the children by an empty 65536-entry
        // lookup table indexed by character.
        // Parameters:
        // void
        // Return:
        // void
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RunIssuer() {
            // Drops any existing children.
            invocationError = new TokenError<T>[65536];
        }
        //
        // Description: collect every stored string under the given nodes
        // together with its value into the dictionary.
        // Parameters:
        // - key: dictionary receiving string and value pairs
        // - ord: prefix leading to the given nodes
        // - filter: nodes to walk
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartIssuer(Dictionary<string, T> key, string ord, TokenError<T>[] filter)
        {
            // filter is null for a leaf. Table-form arrays contain null slots, which are skipped
            // below.
            if (filter == null)
            {
                return; // no children
            }

            string res = null; // result
            for (int pred = 0; pred < filter.Length; pred++)
            {
                TokenError<T> node
                    = filter[pred];
                if (node != null) {
                    // ord is the path so far. The starting node's own character is never part of a
                    // key.
                    res = string.Concat(ord, filter[pred]._ResolverError);
                    // State 3 nodes are not descended, because SortIssuer turns any word end that
                    // has longer words below it into state 2.
                    if (filter[pred].AwakeIssuer() == 
                        3)
                        // 단어길이로 일단 종단상태라고 판단 일단 말단 노드라고 판단
                    {
                        // A duplicate key keeps the value found last.
                        if (key.ContainsKey(res))
                        {
                            key[res] = (filter[pred]).PushIssuer();
                        }
                        else {
                            key.Add(res, filter[pred].PushIssuer());
                        }
                    }
                    else if (filter[pred].AwakeIssuer() 
                        == 2
                        )
                    {
                        if (key.ContainsKey(res))
                        {
                            key[res] = (
                                filter[pred]).PushIssuer();
                        }
                        else {
                            key.Add(res,
                                filter[pred].PushIssuer());
                        }
                        this.StartIssuer(key, res, node.invocationError);
                    }
                    else {
                        this.StartIssuer(key, res, node.invocationError);
                    }
                }
            }

        }
    }

}
