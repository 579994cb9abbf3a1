/*
 * Implements a character trie in which each node holds one char, a value and a one-byte state,
 * with children kept in an array sorted by char and searched by binary search. Words are added one
 * char at a time through CancelPredicate, which inserts or reuses a child and updates its state.
 * They are read back by walking getBranch or collected by DeleteError. The states used are 0x1 for
 * a pass-through node, 0x3 for a word end with nothing below it and 0x2 for a word end that leads
 * to longer words.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MusicTagWinApp.Adapter
{
    partial class ListenerDescriptorAdapter<T> :
        IComparable<ListenerDescriptorAdapter<T>>
    {
        /// <summary>
        /// Null until the first insert. After that it is either sorted by char, or exactly 65536
        /// slots indexed by char code with null for absent chars.
        /// </summary>
        public ListenerDescriptorAdapter<T>[] _CustomerStub;
        ListenerDescriptorAdapter<T> _TaskStub;
        char structStub;
        T exceptionStub;
        /// <summary>
        /// This is the fill fraction of 65536 that triggers direct indexing: 65536 * 0.9 = 58982.4,
        /// so the switch happens on an insert when 58983 or more children already exist.
        /// </summary>
        double m_ConfigurationStub = 0.9;
        /// <summary>
        /// Starts at 0x1, so key nodes and the root count as pass-through.
        /// </summary>
        byte _ServerStub = 0x1;

        /// <summary>
        /// The root of a tree: no char, no value.
        /// </summary>
        public ListenerDescriptorAdapter()
        {
        }

        /// <summary>
        /// A key node for the binary search over the children; only the char counts.
        /// </summary>
        public ListenerDescriptorAdapter(char param)
        {
            structStub = param;
        }

        public ListenerDescriptorAdapter(char param, int idxcaller, T state)
        {
            structStub = param;
            _ServerStub = (byte)idxcaller;
            exceptionStub = state;
        }

        /// <summary>
        /// Inserts child v, or merges it into the existing child with the same char, and returns
        /// the node now stored; the whole call is locked on this instance. On a merge the existing
        /// node is kept and v only supplies its state and value. A v at 0x1 turns an existing 0x3
        /// into 0x2, a v at 0x3 turns any non-0x3 child into 0x2 and copies in v's value, and a v
        /// at 0xFF resets the child to 0x1.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public ListenerDescriptorAdapter<T> CancelPredicate(ListenerDescriptorAdapter<T> v)
        {
            if (_CustomerStub == null)
            {
                _CustomerStub = new ListenerDescriptorAdapter<T>[0];
            }

            int state = IncludePredicate(v.CountPredicate());
            if (state > -1)
            {
                // This happens only in direct mode, where IncludePredicate returns the char code
                // even for an empty slot; v is then stored as is.
                if (_CustomerStub[state] == null)
                {
                    _CustomerStub[state] = v;
                }
                _TaskStub = _CustomerStub[state];
                switch (v.LogoutPredicate())
                {
                    case 0x01:
                        if (_TaskStub.LogoutPredicate() == 0x3)
                        {
                            _TaskStub.ChangePredicate(0x02);
                        }
                        break;
                    case 0x03:
                        if (_TaskStub.LogoutPredicate() != 0x3)
                            _TaskStub.ChangePredicate(0x02);
                        _TaskStub.RevertPredicate(v.StartPredicate());
                        break;
                    case 0xFF: _TaskStub.ChangePredicate(0x01);
                        break;
                }
                return _TaskStub;
            }
            if (state < 0)
            {
                // Switch to direct mode: each existing child and v go to the slot equal to their
                // char code.
                if (_CustomerStub != null &&
                    _CustomerStub.Length >= ((ushort.MaxValue + 1) * m_ConfigurationStub))
                {
                    ListenerDescriptorAdapter<T>[] a =
                        new ListenerDescriptorAdapter<T>[ushort.MaxValue + 1];
                    foreach (ListenerDescriptorAdapter<T> i in _CustomerStub)
                    {
                        a[(ushort)(i.CountPredicate())] = i;
                    }
                    a[(ushort)(v.CountPredicate())] = v;
                    _CustomerStub = null;
                    _CustomerStub = a;
                }
                else
                {
                    ListenerDescriptorAdapter<T>[] b =
                        new ListenerDescriptorAdapter<T>[_CustomerStub.Length + 1];

                    // BinarySearch returned the complement of the insertion point. For example,
                    // children a,c with v = b gives -2, so cf = 1: a stays at 0, c moves to 2 and
                    // b fills 1.
                    int cf = -(state + 1);

                    Array.Copy(_CustomerStub, 0x00, b, 0x00, cf);
                    Array.Copy(_CustomerStub, cf, b, cf + 0x01, _CustomerStub.Length - cf);
                    b[cf] = v;
                    _CustomerStub = b;
                }
            }
            return v;
        }

        /// <summary>
        /// Returns -1 when there are no children and the char code itself in direct mode, where the
        /// slot may be null. Otherwise it returns BinarySearch's index or negative complement,
        /// comparing through CompareTo on the char alone.
        /// </summary>
        public int IncludePredicate(char spec)
        {
            if (_CustomerStub == null)
            {
                return -1;
            }
            if (_CustomerStub.Length == ushort.MaxValue + 1)
            {
                return spec;
            }
            return Array.BinarySearch(_CustomerStub,
                       new ListenerDescriptorAdapter<T>(
                              spec));

        }
        public bool InvokePredicate(char spec)
        {
            if (_CustomerStub == null) return false;

            int index = IncludePredicate(spec);
            return index > -1 && _CustomerStub[index] != null;
        }
        public override bool Equals(object obj)
        {
            return this.structStub ==
                (obj as ListenerDescriptorAdapter<T>).structStub;
        }
        public override int GetHashCode()
        {
            return structStub;
        }
        public byte LogoutPredicate()
        {
            return _ServerStub;
        }
        public void ChangePredicate(int end_v)
        {
            _ServerStub = (byte)end_v;
        }
        public char CountPredicate()
        {
            return structStub;
        }
        /// <summary>
        /// Unmarks a stored word: its last node goes back to 0x1 with a default value, while the
        /// node and its children stay in place. The path must exist, because getBranch returns null
        /// otherwise.
        /// </summary>
        public void SelectError(string setup)
        {
            getBranch(setup)._ServerStub = 0x1;
            getBranch(setup).exceptionStub = default(T);
        }
        /// <summary>
        /// Puts this node into direct mode with an empty 65536-slot array, dropping any children it
        /// had.
        /// </summary>
        public void RegisterError()
        {
            _CustomerStub = new ListenerDescriptorAdapter<T>[ushort.MaxValue + 1];
        }
        public T StartPredicate()
        {
            return exceptionStub;
        }
        public void RevertPredicate(T setup)
        {
            exceptionStub = setup;
        }
        /// <summary>
        /// Adds word task with value cfg: each char but the last is inserted as 0x1 and the last as
        /// 0x3 carrying cfg, descending into the stored child after each insert. For example, "ab"
        /// on an empty root adds a (0x1), then b (0x3, cfg) under it; an empty string adds nothing.
        /// </summary>
        public void PopError(string task, T cfg)
        {
            var current =
                this;
            for (int i = 0; i < task.Length; i++)
            {
                if (task.Length == i + 1)
                {
                    current.CancelPredicate(new ListenerDescriptorAdapter<T>(task[i], 0x03, cfg));
                }
                else
                {
                    current.CancelPredicate(new ListenerDescriptorAdapter<T>(task[i], 0x01, default(T)));
                }

                current = current._CustomerStub[current.IncludePredicate(task[i])];
            }
        }
        /// <summary>
        /// Adds every stored word under res to last, keyed by prefix plus the chars on the path,
        /// and overwrites any existing key. A 0x3 node is recorded without descending, a 0x2 node
        /// is recorded and searched further, and other nodes are only searched.
        /// </summary>
        private void DeleteError(Dictionary<string, T> last, string prefix, ListenerDescriptorAdapter<T>[] res)
        {
            if (res == null) { return; }

            string word;
            ListenerDescriptorAdapter<T> node = null;
            for (int i = 0; i < res.Length; i++)
            {
                node = res[i];
                if (node == null) continue;

                word = prefix + (char)res[i].structStub;
                if (res[i].LogoutPredicate() == 0x3)
                {
                    if (last.ContainsKey(word))
                    {
                        last[word] = res[i].StartPredicate();
                    }
                    else
                    {
                        last.Add(
                         word, res[i].StartPredicate()
                );
                    }

                    continue;
                }
                if (res[i].LogoutPredicate() == 0x2)
                {
                    if (last.ContainsKey(word))
                    {
                        last[word] = res[i].StartPredicate();
                    }
                    else
                    {
                        last.Add(
                         word, res[i].StartPredicate()
                );
                    }
                    DeleteError(last, word, node._CustomerStub);
                    continue;
                }
                DeleteError(last, word, node._CustomerStub);
            }
        }
        public virtual ListenerDescriptorAdapter<T> getBranch(char asset)
        {
            int val = IncludePredicate(asset);
            if (val < 0) return null;

            return _CustomerStub[val];
        }
        public virtual ListenerDescriptorAdapter<T> get(char init)
        {
            return getBranch(init);
        }
        /// <summary>
        /// Follows the chars one child at a time and returns null as soon as a char has no child;
        /// an empty string returns this node.
        /// </summary>
        public virtual ListenerDescriptorAdapter<T> getBranch(string item)
        {
            var current = this;
            int res = 0;
            for (int i = 0; i < item.Length; i++)
            {
                res = current.IncludePredicate(item[i]);
                if (res < 0) return null;
                if ((current = current._CustomerStub[res]) == null) return null;
            }
            return current;
        }
        public virtual Listeners.BridgeStub<T> getWord(string i)
        {
            return getWord(i.ToCharArray());
        }
        public virtual Listeners.BridgeStub<T> getWord(char[] item)
        {
            return new Listeners.BridgeStub<T>(this, item);
        }
        public int CompareTo(ListenerDescriptorAdapter<T> i)
        {
            if (structStub > i.structStub) return 1;
            if (structStub < i.structStub) return -1;
            return 0;
        }
        static internal bool ResetVal()
        {
            return true;
        }
        static internal bool LoginVal()
        {
            return false;
        }
    }
}
