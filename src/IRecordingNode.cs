using System;
using System.Collections.Generic;
using System.Diagnostics;

	/// <summary>
	/// Generic Wrapper for an ordered collection of length 5 with strongly typed members
	/// </summary>
	/// <typeparam name="T0">Strongly typed member</typeparam>
	/// <typeparam name="T1">Strongly typed member</typeparam>
	/// <typeparam name="T2">Strongly typed member</typeparam>
	/// <typeparam name="T3">Strongly typed member</typeparam>
	/// <typeparam name="T4">Strongly typed member</typeparam>
	/// <remarks>Implements value equality</remarks>
    internal sealed class IRecordingNode <T0, T1, T2, T3, T4>	{
		#region Members
		/// <summary>
		/// Strongly typed member
		/// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T0 first;

		/// <summary>
		/// Strongly typed member
		/// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T1 title;

		/// <summary>
		/// Strongly typed member
		/// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T2 third;

		/// <summary>
		/// Strongly typed member
		/// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T3 fourth;

		/// <summary>
		/// Strongly typed member
		/// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T4 fifth;

		/// <summary>
		/// Gets the member
		/// </summary>
        public T0 First 
        {
            get { return first; }
        }

		/// <summary>
		/// Gets the member
		/// </summary>
        public T1 Title 
        {
            get { return title; }
        }

		/// <summary>
		/// Gets the member
		/// </summary>
        public T2 Third 
        {
            get { return third; }
        }

		/// <summary>
		/// Gets the member
		/// </summary>
        public T3 Fourth 
        {
            get { return fourth; }
        }

		/// <summary>
		/// Gets the member
		/// </summary>
        public T4 Fifth 
        {
            get { return fifth; }
        }
		#endregion

		#region Constructor
		/// <summary>
		/// Constructs an instance from ordered values
		/// </summary>
		/// <param name="arg0">Initial, ordered value</param>
		/// <param name="arg1">Initial, ordered value</param>
		/// <param name="arg2">Initial, ordered value</param>
		/// <param name="arg3">Initial, ordered value</param>
		/// <param name="arg4">Initial, ordered value</param>
		[DebuggerHidden]
		public IRecordingNode(T0 arg0, T1 arg1, T2 arg2, T3 arg3, T4 arg4) 
		{
			// Values are stored as given. Null members are allowed and compare equal to other
			// nulls through the default comparers.
			this.first = arg0;
			this.title = arg1;
			this.third = arg2;
			this.fourth = arg3;
			this.fifth = arg4;
		}
		#endregion

		#region Comparison and hashing
		/// <summary>
		/// Compares an instance to another object for value equality
		/// </summary>
		/// <param name="value">The object to compare the target to</param>
		/// <returns>True if the items are equal</returns>
		[DebuggerHidden]
		public override bool Equals(object value) 
		{
			// The as-cast matches only this exact closed generic type, so a node with different
			// type arguments, or null, is never equal.
			IRecordingNode<T0, T1, T2, T3, T4> that = value as IRecordingNode<T0, T1, T2, T3, T4>;
			if (that == null) return false;

			// Members are compared in order with their default comparers, so each member type's
			// own Equals decides. The first mismatch ends the check.
			if (!(EqualityComparer<T0>.Default.Equals(this.first, that.first)))
				return false;
			if (!(EqualityComparer<T1>.Default.Equals(this.title, that.title)))
				return false;
			if (!(EqualityComparer<T2>.Default.Equals(this.third, that.third)))
				return false;
			if (!(EqualityComparer<T3>.Default.Equals(this.fourth, that.fourth)))
				return false;
			if (!(EqualityComparer<T4>.Default.Equals(this.fifth, that.fifth)))
				return false;

			return true;
		}

		/// <summary>
		/// Calculates the hash code for the instance
		/// </summary>
		/// <returns>Hash code</returns>
		[DebuggerHidden]
		public override int GetHashCode() 
		{
			// Each member hash is folded into a running value: seed times multiplier, plus the
			// first hash, then times multiplier plus the next, five times. Overflow wraps unless
			// compiled with checked arithmetic. The same comparers as in Equals keep hashes equal
			// for equal nodes.
			return ((((ValueProvider.bvf(73) * ValueProvider.bvf(2) + EqualityComparer<T0>.Default.GetHashCode(this.first)) * ValueProvider.bvf(2) + EqualityComparer<T1>.Default.GetHashCode(this.title)) * ValueProvider.bvf(2) + EqualityComparer<T2>.Default.GetHashCode(this.third)) * ValueProvider.bvf(2) + EqualityComparer<T3>.Default.GetHashCode(this.fourth)) * ValueProvider.bvf(2) + EqualityComparer<T4>.Default.GetHashCode(this.fifth);
		}
		#endregion

		#region ToString
		/// <summary>
		/// Generates a friendly string representation of the instance
		/// </summary>
		/// <returns>String represetation</returns>
		[DebuggerHidden]
		public override string ToString()
		{
			// Doubled braces produce literal braces around the member list. A null format provider
			// means the current culture formats the members.
			return string.Format (null, "{{ Single = {0}, Title = {1}, Subscription = {2}, Shortbite = {3}, Longpitch = {4}}}", this.first, this.title, this.third, this.fourth, this.fifth);
		}
		#endregion
	}
