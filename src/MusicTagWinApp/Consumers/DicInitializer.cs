using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MusicTag.Tasks;

namespace MusicTagWinApp.Consumers
{
    /// <summary>
    /// Represents a node in a character tree.  Each node stores a character, an
    /// optional value and a collection of child nodes, so that words can be
    /// looked up one character at a time.
    /// </summary>
    partial class DicInitializer<T> : IComparable<DicInitializer<T>>
    {

        /// <summary>
        ///   Child nodes of this node.  They are kept sorted by character while the
        ///   array is small; once it fills enough of the char range it is replaced
        ///   by an array of 65536 slots indexed directly by the character.
        /// </summary>
        public DicInitializer<T>[] m_IndexerInitializer;

        /// <summary>
        ///   Stores the value of the current initializer (if this isn't a terminal initializer
        ///   then value will be DefaultT).  You can store anything in this initializer
        ///   this initializer is designed to be very generic.
        /// </summary>
        private T m_PublisherInitializer;

        /// <summary>
        ///   Share of the 65536 possible chars the sorted child array has to reach
        ///   before it is replaced by the directly indexed array.
        /// </summary>
        private double _ProductInitializer = 0.9;

        private DicInitializer<T> errorInitializer;

        /// <summary>
        ///   The character this node is stored under.
        /// </summary>
        private char instanceInitializer;

        /// <summary>
        ///   Kind of this node (see the constructor).
        /// </summary>
        private byte _AttrInitializer = 1;

        #region init

        /// <summary>
        ///   Constructs a new initializer.
        /// </summary>
        /// <param name = "item"> the character to initialize this Initializer to </param>
        /// <param name = "max_attr">
        ///   1 if this is an intermediate node
        ///   2 if this is a word node that other words pass through
        ///   3 if this is a word node
        ///   255 to turn an existing node back into an intermediate node
        /// </param>
        /// <param name = "template"> value to start out with.  Usually set for word nodes. </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DicInitializer(char item, int max_attr, T template)
        {
            // Keeps the char used as the sort key and, once the parent switches to the direct
            // array, as the slot index.
            instanceInitializer = item;
            _AttrInitializer = (byte)max_attr;
            m_PublisherInitializer = template;
        }

        /// <summary>
        ///   Fill in a child initializer or retrieve again if already exists.
        /// </summary>
        /// <param name = "instance"> child node to add </param>
        /// <returns> Child Initializer </returns>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        public DicInitializer<T> FillStub(DicInitializer<T> instance)
        {
            if (m_IndexerInitializer == null)
            {
                m_IndexerInitializer = new DicInitializer<T>[0];
            }

            // Negative result means no child with this char yet; its one's complement is the
            // sorted insert position.
            int a = RateStub(instance.SearchStub());

            // An existing child is reused and only its kind and value are merged from the incoming
            // node, so repeated words share one path.
            if (a > -1)
            {
                // A slot in the 65536 array can be empty, so the incoming node takes it directly.
                if (m_IndexerInitializer[a] == null)
                {
                    m_IndexerInitializer[a] = instance;
                }
                errorInitializer = m_IndexerInitializer[a];
                byte task = instance.ForgotStub();
                switch (task)
                {
                    // Kind 255 turns the existing node back into an intermediate one but leaves
                    // its value and children in place.
                    case 255:
                        {
                            errorInitializer.CallStub(1);
                            break;
                        }
                    // An intermediate pass through a word node marks it as a word that other words
                    // pass through (3 becomes 2).
                    case 1:
                        {
                            if (errorInitializer.ForgotStub() == 3)
                            {
                                errorInitializer.CallStub(2);
                            }
                            break;
                        }
                    // A word ending here keeps kind 2 if it already has children, otherwise
                    // becomes 3, and its value is always replaced.
                    case 3:
                        {
                            if (errorInitializer.ForgotStub() != 3)
                            {
                                errorInitializer.CallStub(2);
                            }
                            errorInitializer.IncludeStub(instance.PopStub());
                            break;
                        }
                    default:
                        break;
                }
                return errorInitializer;
            }
            else if (a < 0)
            {
                // With a factor of 0.9 the switch happens once the sorted array holds 58982
                // children; from then on lookups index by char.
                if (
                    m_IndexerInitializer != null &&
                    m_IndexerInitializer.Length >= 65536 * _ProductInitializer
                   )
                {
                    DicInitializer<T>[] _IndexerInitializer = new DicInitializer<T>[65536];

                    foreach (DicInitializer<T> initializer in m_IndexerInitializer)
                    {
                        // Each child goes into the slot equal to its own char, so RateStub can
                        // return the char itself as the index.
                        _IndexerInitializer[initializer.SearchStub()] = initializer;
                    }
                    _IndexerInitializer[instance.SearchStub()] = instance;
                    m_IndexerInitializer = null;
                    m_IndexerInitializer = _IndexerInitializer;
                }
                else
                {
                    DicInitializer<T>[] task_indexer = new DicInitializer<T>[m_IndexerInitializer.Length + 1];
                    // Example: BinarySearch returns -3, so i is 2 and the new child is inserted at
                    // index 2, shifting later entries right.
                    int i = -(a + 1);
                    Array.Copy(m_IndexerInitializer, 0, task_indexer, 0, i);
                    Array.Copy(m_IndexerInitializer, i, task_indexer, i + 1, m_IndexerInitializer.Length - i);
                    task_indexer[i] = instance;
                    m_IndexerInitializer = task_indexer;
                }
            }
            // Returned only when the child was newly added; the caller reads the child back
            // through RateStub, not this result.
            return instance;
        }

        #endregion

        #region other

        /// <summary>
        ///   Performs a modified binary search or a direct sort based look up
        ///   to find a matching initializer. If none is found it returns the
        ///   one's complement of the index to make a new initializer at. (instead
        ///   of returning a negative number)
        /// </summary>
        /// <param name = "spec"> char to find </param>
        /// <returns> index of found initializer or the one's complement of the 'spot' to add it at. </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int RateStub(char spec)
        {
            if (m_IndexerInitializer == null)
            {
                return -1;
            }
            // A length of exactly 65536 marks the directly indexed array; a sorted array never
            // reaches that size without being converted.
            if (m_IndexerInitializer.Length == 65536)
            {
                return spec;
            }
            // Relies on CompareTo ordering by char; the sorted array has no empty slots, so the
            // search never compares null.
            return Array.BinarySearch(m_IndexerInitializer, new DicInitializer<T>(spec));
        }

        /// <summary>
        ///   Checks whether a child for the given char exists.
        /// </summary>
        /// <param name = "value"> char to find </param>
        /// <returns> true if a child exists, otherwise false. </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ManageStub(char value)
        {
            // Uses RateStub so the direct array is indexed by char; its empty slots count as absent.
            int num = RateStub(value);
            return num > -1 && m_IndexerInitializer[num] != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object ident)
        {
            // Equality and hash use only the char, matching CompareTo, so nodes with the same char
            // but different values count as equal.
            return instanceInitializer == (ident as DicInitializer<T>).instanceInitializer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            return instanceInitializer;
        }

        /// <summary>
        ///   Returns the 'num' of the Initializer ...
        /// </summary>
        /// <returns> num </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte ForgotStub()
        {
            return _AttrInitializer;
        }

        /// <summary>
        ///   Change the kind of the Initializer.
        /// </summary>
        /// <param name = "sum_instance"> new kind </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CallStub(int sum_instance)
        {
            _AttrInitializer = (byte)sum_instance;
        }

        /// <summary>
        ///   Retrieves the char that this structure is being store under.
        /// </summary>
        /// <returns> char </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public char SearchStub()
        {
            return instanceInitializer;
        }

        /// <summary>
        ///   Retrieves the stored value (if this is a word Initializer) or DefaultT
        /// </summary>
        /// <returns> word stored here or top value if null. </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T PopStub()
        {
            return m_PublisherInitializer;
        }

        /// <summary>
        ///   Change the word here.
        /// </summary>
        /// <param name = "ident"> new value to insert into initializer </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void IncludeStub(T ident)
        {
            m_PublisherInitializer = ident;
        }

        /// <summary>
        ///   fill word into this entry as well as intermediate ones
        ///   does not check for duplicates.
        /// </summary>
        /// <param name = "spec"> word to add </param>
        /// <param name = "col"> value to set it to </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RevertStub(string spec, T col)
        {
            // Walks from this node, creating or reusing one child per char; the last char gets
            // kind 3 and the value.
            DicInitializer<T> instance = this;

            for (int i = 0; i < spec.Length; i++)
            {
                if (spec.Length != i + 1)
                {
                    instance.FillStub(new DicInitializer<T>(spec[i], 1, default(T)));
                }
                else
                {
                    instance.FillStub(new DicInitializer<T>(spec[i], 3, col));
                }
                // Reads the child back by index because FillStub may have kept an existing node
                // instead of the new one.
                instance = instance.m_IndexerInitializer[instance.RateStub(spec[i])];
            }
        }

        /// <summary>
        ///   Compares one initializer with another ... for sorting purposes.
        /// </summary>
        /// <param name = "def"> initializer to compare with </param>
        /// <returns> 1, -1, or 0 </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(DicInitializer<T> def)
        {
            if (instanceInitializer > def.instanceInitializer)
            {
                return 1;
            }
            if (instanceInitializer < def.instanceInitializer)
            {
                return -1;
            }
            return 0;
        }

        #endregion

        #region get

        /// <summary>
        ///   Given a char, find its match or null if it isn't there yet.
        ///   Runs in O(log k) where k is the number of children that this
        ///   Initializer has.
        /// </summary>
        /// <param name = "task"> char to find populated Initializer on </param>
        /// <returns> Child or null </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DicInitializer<T> @get(char task)
        {
            return getBranch(task);
        }

        /// <summary>
        ///   Given a char, find its match or null if it isn't there yet.
        ///   Runs in O(log k) where k is the number of children that this
        ///   Initializer has.
        /// </summary>
        /// <param name = "def"> char to find populated Initializer on </param>
        /// <returns> Child or null </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DicInitializer<T> getBranch(char def)
        {
            int num = RateStub(def);

            // On the direct array a found index can still hold null, so callers must check the
            // result.
            return num < 0
                       ? null
                       : m_IndexerInitializer[num];
        }

        /// <summary>
        ///   Gets the initializer for the specified spec, or null if not found
        /// </summary>
        /// <param name = "key"> word to locate initializer for </param>
        /// <returns> null or found Initializer </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DicInitializer<T> getBranch(string key)
        {
            DicInitializer<T> l_Manager = this;
            int m_Sync = 0;

            for (int i = 0; i < key.Length; i++)
            {
                m_Sync = l_Manager.RateStub(key[i]);
                if (m_Sync < 0)
                {
                    return null;
                }
                // Assignment and null test in one step: an empty slot of the direct array ends the
                // walk.
                if ((l_Manager = l_Manager.m_IndexerInitializer[m_Sync]) == null)
                {
                    return null;
                }
            }
            // An empty key returns this node itself.
            return l_Manager;
        }

        /// <summary>
        ///   Creates a word lookup for the given key.
        /// </summary>
        /// <param name = "spec"> search key </param>
        /// <returns> lookup for the key </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjectPoolTask<T> getWord(string spec)
        {
            return getWord(spec.ToCharArray());
        }

        /// <summary>
        ///   Gets the key from char chain
        /// </summary>
        /// <param name = "setup"> character array </param>
        /// <returns> ObjectPoolTask </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjectPoolTask<T> getWord(char[] setup)
        {
            return new ObjectPoolTask<T>(this, setup);
        }

        /// <summary>
        ///   Resets the initializer, meaning the value is erased and the num is set
        ///   to 1.
        /// </summary>
        /// <param name = "spec"> word to reset </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ValidateField(string spec)
        {
            // Throws if the word is not present, since getBranch returns null.
            getBranch(spec)._AttrInitializer = 1;
            getBranch(spec).m_PublisherInitializer = default(T);
        }

        /// <summary>
        ///   Clears out this Initializer of all children.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AwakeField()
        {
            // Replaces the children with an empty directly indexed array instead of null, so later
            // inserts index by char.
            m_IndexerInitializer = new DicInitializer<T>[65536];
        }

        /// <summary>
        ///   Adds this initializer, and all sub-initializers to the dictionary.
        /// </summary>
        /// <param name = "param"> dictionary to add the values to </param>
        /// <param name = "token"> initial character chain </param>
        /// <param name = "serv">
        ///   list of initializers to iterate through to add (this method will recursively add
        ///   all sub-initializers.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrintField(Dictionary<string, T> param, string token, DicInitializer<T>[] serv)
        {
            // Leaf nodes have no child array, which ends the recursion.
            if (serv == null)
            {
                return;
            }

            string mu = null;
            DicInitializer<T> lpN = null;

            for (int i = 0; i < serv.Length; i++)
            {
                lpN = serv[i];
                // Slots of the direct array may be empty and are skipped.
                if (lpN != null)
                {
                    mu = token + serv[i].instanceInitializer;
                    switch (serv[i].ForgotStub())
                    {
                        // Kind 3 adds its value but does not descend; any children under it are
                        // not visited.
                        case 3:
                            {
                                // An existing key is overwritten rather than throwing, as Add
                                // would on a duplicate.
                                if (param.ContainsKey(mu))
                                {
                                    param[mu] = serv[i].PopStub();
                                }
                                else
                                {
                                    param.Add(mu, serv[i].PopStub());
                                }
                                break;
                            }

                        // Kind 2 adds its value and then continues into its children.
                        case 2:
                            {
                                if (param.ContainsKey(mu))
                                {
                                    param[mu] = serv[i].PopStub();
                                }
                                else
                                {
                                    param.Add(mu, serv[i].PopStub());
                                }
                                PrintField(param, mu, lpN.m_IndexerInitializer);
                                break;
                            }
                        default:
                            {
                                PrintField(param, mu, lpN.m_IndexerInitializer);
                                break;
                            }
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DefineResolver()
        { return true; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DeleteResolver()
        { return false; }

        #endregion
    }
}
