/*
 * Implements a character trie node with a generic payload: each node stores its key character, a
 * state byte and a value, and keeps its children in _PrinterDispatcher. Children start as a sorted
 * compact array searched by binary search, and switch to a 65536-slot array indexed directly by
 * character once the compact array nears that size. ReflectParser merges one child at a time and
 * InsertParser chains those merges along a string. getBranch walks paths, ComputeParser clears a
 * value and RegisterParser flattens valued nodes into a dictionary. State 1 marks a path-only
 * node, 3 a valued node, and 2 a valued node that also lies on a longer key.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TP = MusicTag.Instances;

namespace MusicTagWinApp.Workers
{
    internal partial class FieldMethodWorker<T> : IComparable<FieldMethodWorker<T>>
    {
        /// <summary>
        /// In compact mode this is sorted ascending by character with no nulls or duplicates; in
        /// direct mode its length is exactly char.MaxValue + 1 and empty slots are null, and
        /// CalculateParser tells the two modes apart by that length.
        /// </summary>
        public FieldMethodWorker<T>[] _PrinterDispatcher;
        /// <summary>
        /// Scratch reference to the child that ReflectParser merged most recently.
        /// </summary>
        private FieldMethodWorker<T> callbackDispatcher;
        private char systemDispatcher;

        private T _MessageDispatcher;

        /// <summary>
        /// Fraction of 65536 at which the compact array is replaced: 65536 * 0.9 = 58982.4, so the
        /// switch happens when a new child is added to an array of 58983 or more.
        /// </summary>
        private double m_SchemaDispatcher = 0.9;

        private byte _ParamsDispatcher = 1;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FieldMethodWorker(char res, int cont, T serv)
        {
            systemDispatcher = res;
            _ParamsDispatcher = (byte)cont;
            _MessageDispatcher = serv;
        }

        /// <summary>
        /// Synchronized locks on this node, so concurrent merges into the same node run one at a
        /// time, while lookups such as getBranch take no lock. An existing child wins and the
        /// candidate is discarded, except in direct mode, where an empty slot takes the candidate
        /// itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        public FieldMethodWorker<T> ReflectParser(FieldMethodWorker<T> asset)
        {
            if (_PrinterDispatcher == null)
            {
                _PrinterDispatcher = new FieldMethodWorker<T>[0];
            }

            // In compact mode a miss yields BinarySearch's complement of the insertion point,
            // which is always negative; in direct mode the index is the character itself and never
            // negative.
            int index = CalculateParser(asset.InvokeParser());

            if (index > -1)
            {
                if (_PrinterDispatcher[index] == null)
                {
                    _PrinterDispatcher[index] = asset;
                }

                callbackDispatcher = _PrinterDispatcher[index];

                // A path step (1) turns a valued leaf (3) into 2; a value (3) turns a path or
                // state-2 node into 2, leaves a 3 as 3, and replaces the payload either way; 255
                // resets the state to 1 without touching the payload.
                switch (asset.CancelParser())
                {
                    case 1:
                        if (callbackDispatcher.CancelParser() == 3)
                        {
                            callbackDispatcher.CreateParser(2);
                        }
                        break;
                    case 3:
                        if (callbackDispatcher.CancelParser() != 3)
                        {
                            callbackDispatcher.CreateParser(2);
                        }

                        callbackDispatcher.StopParser(asset.PushParser());
                        break;
                    case 255:
                        callbackDispatcher.CreateParser(1);
                        break;
                }

                return callbackDispatcher;
            }
            else if (index < 0)
            {
                // Only a compact or empty array reaches this branch, since a node in direct mode
                // always gets a non-negative index.
                if (_PrinterDispatcher != null && (_PrinterDispatcher.Length >= ((char.MaxValue + 1.0) * m_SchemaDispatcher)))
                {
                    FieldMethodWorker<T>[] items = new FieldMethodWorker<T>[(char.MaxValue + 1)];
                    foreach (var info in _PrinterDispatcher)
                    {
                        items[info.InvokeParser()] = info;
                    }

                    items[asset.InvokeParser()] = asset;
                    _PrinterDispatcher = null;
                    _PrinterDispatcher = items;
                }
                else
                {
                    FieldMethodWorker<T>[] args = new FieldMethodWorker<T>[_PrinterDispatcher.Length + 1];
                    // Worked insertion: with children 'a','c' and new 'b', BinarySearch returns -2
                    // and i is 1, so 'a' stays at 0, 'c' shifts to 2 and 'b' fills slot 1, keeping
                    // the order.
                    int i = -(index + 1);
                    Array.Copy(_PrinterDispatcher, 0, args, 0, i);
                    Array.Copy(_PrinterDispatcher, i, args, i + 1, _PrinterDispatcher.Length - i);
                    args[i] = asset;
                    _PrinterDispatcher = args;
                }
            }
            return asset;
        }

        /// <summary>
        /// Gives -1 when there are no children, the character itself in direct mode (that slot may
        /// be null), or BinarySearch's result; the probe node is compared only by character through
        /// CompareTo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CalculateParser(char param)
        {
            if (_PrinterDispatcher == null)
            {
                return -1;
            }
            else if (_PrinterDispatcher.Length == (char.MaxValue + 1))
            {
                return param;
            }
            return Array.BinarySearch(_PrinterDispatcher, new FieldMethodWorker<T>(param));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PrepareParser(char var1)
        {
            if (_PrinterDispatcher == null)
            {
                return false;
            }
            // The null check matters in direct mode, where every character yields a valid index
            // even when no child is there.
            int index = CalculateParser(var1);
            return index > -1 && _PrinterDispatcher[index] != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object info)
        {
            // Equality and hash use only the key character; a null or non-node argument throws
            // NullReferenceException because of the as cast.
            return systemDispatcher == (info as FieldMethodWorker<T>).systemDispatcher;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            return systemDispatcher;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte CancelParser()
        {
            return _ParamsDispatcher;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateParser(int item_counter)
        {
            _ParamsDispatcher = (byte)item_counter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public char InvokeParser()
        {
            return systemDispatcher;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T PushParser()
        {
            return _MessageDispatcher;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopParser(T instance)
        {
            _MessageDispatcher = instance;
        }

        /// <summary>
        /// Performs the same walk as TagDispatcher.ReadParser for any payload type: every character
        /// but the last is merged with state 1, the last with state 3 and the value, and an empty
        /// string changes nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InsertParser(string res, T vis)
        {
            FieldMethodWorker<T> current = this;
            for (int i = 0; i < res.Length; i++)
            {
                if (res.Length == i + 1)
                {
                    current.ReflectParser(new FieldMethodWorker<T>(res[i], 3, vis));
                }
                else
                {
                    current.ReflectParser(new FieldMethodWorker<T>(res[i], 1, default(T)));
                }

                FieldMethodWorker<T> parent = current;
                // Locks the parent, which is the same monitor ReflectParser holds, so the child
                // array is not read while another thread replaces it on that node.
                lock (parent)
                {
                    current = parent._PrinterDispatcher[parent.CalculateParser(res[i])];
                }
            }
        }

        /// <summary>
        /// Orders nodes by character code, which is the order BinarySearch relies on, so it must
        /// agree with how the compact array is kept sorted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(FieldMethodWorker<T> spec)
        {
            if (systemDispatcher > spec.systemDispatcher)
            {
                return 1;
            }
            else if (systemDispatcher < spec.systemDispatcher)
            {
                return -1;
            }

            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual FieldMethodWorker<T> @get(char asset)
        {
            return getBranch(asset);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual FieldMethodWorker<T> getBranch(char param)
        {
            int index = CalculateParser(param);

            // In compact mode a miss is negative and returns null; in direct mode a missing child
            // comes back as a null slot instead.
            if (index < 0)
            {
                return null;
            }

            return _PrinterDispatcher[index];
        }

        /// <summary>
        /// An empty key returns this node, and any missing step returns null, whether it shows up
        /// as a negative index or as a null slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual FieldMethodWorker<T> getBranch(string key)
        {
            FieldMethodWorker<T> info = this;
            int index = 0;
            for (int i = 0; i < key.Length; i++)
            {
                index = info.CalculateParser(key[i]);
                if (index < 0)
                {
                    return null;
                }

                if ((info = info._PrinterDispatcher[index]) == null)
                {
                    return null;
                }
            }

            return info;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TP.GetterDispatcher<T> getWord(string task)
        {
            return getWord(task.ToCharArray());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TP.GetterDispatcher<T> getWord(char[] config)
        {
            return new TP.GetterDispatcher<T>(this, config);
        }

        /// <summary>
        /// Clears the value at the path by resetting the state to 1 and the payload to default,
        /// while children stay in place, so RegisterParser still walks below a former state-2 node;
        /// a missing path throws NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ComputeParser(string def)
        {
                getBranch(def)._ParamsDispatcher = 1;
                getBranch(def)._MessageDispatcher = default(T);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SearchParser()
        {
            // Switches this node to direct mode with a fresh array of 65536 empty slots, which
            // drops any existing children.
            _PrinterDispatcher = new FieldMethodWorker<T>[(char.MaxValue + 1)];
        }

        /// <summary>
        /// Walks depth-first in array order, adding prefix plus character mapped to the payload for
        /// state 3 and 2 nodes and recursing below every node that is not in state 3. For example,
        /// "a" in state 2 with value v1 and child "ab" in state 3 with value v2, under an empty
        /// prefix, give {"a": v1, "ab": v2}, and a repeated key overwrites the earlier value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterParser(Dictionary<string, T> key, string pol, FieldMethodWorker<T>[] c)
        {
            if (c == null)
            {
                return;
            }

            string prefix = null;
            FieldMethodWorker<T> node = null;
            for (int i = 0; i < c.Length; i++)
            {
                node = c[i];
                if (node != null)
                {
                    prefix = pol + c[i].systemDispatcher.ToString();

                    if (c[i].CancelParser() == 3)
                    {
                        if (key.ContainsKey(prefix))
                        {
                            key[prefix] = c[i].PushParser();
                        }
                        else
                        {
                            key.Add(prefix, c[i].PushParser());
                        }
                    }
                    else if (c[i].CancelParser() == 2)
                    {
                        if (key.ContainsKey(prefix))
                        {
                            key[prefix] = c[i].PushParser();
                        }
                        else
                        {
                            key.Add(prefix, c[i].PushParser());
                        }

                        RegisterParser(key, prefix, node._PrinterDispatcher);
                    }
                    else
                    {
                        RegisterParser(key, prefix, node._PrinterDispatcher);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DefineConnection()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InterruptConnection()
        {
            return false;
        }
    }
}
