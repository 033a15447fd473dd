using System;

namespace Eppy
{
    /// <summary>
    /// Tuple is a useful utility for returning multiple values from a method, as well
    /// as storing data in a place where creating an entire class is overkill
    /// </summary>
    public sealed class Tuple<T1, T2>
    {
        /// <summary>
        /// Never reassigned after construction, so equality and hash stay fixed for the tuple's
        /// lifetime unless the items themselves change.
        /// </summary>
        private readonly T1 item1;
        private readonly T2 item2;

        public Tuple(T1 item1, T2 item2)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        public T1 Item1 { get { return this.item1; } }
        public T2 Item2 { get { return this.item2; } }
        public override string ToString() { return string.Format("Tuple({0}, {1})", Item1, Item2); }
        /// <summary>
        /// Seed 17 and multiplier 23 mix both items, and a null item counts as 0. Tuples equal
        /// under == get equal hashes.
        /// </summary>
        public override int GetHashCode() { return (17 * 23 + (item1 == null ? 0 : item1.GetHashCode())) * 23 + (item2 == null ? 0 : item2.GetHashCode()); }	// Rollin' your own hashing
        /// <summary>
        /// Reuses ==, so an object of another type, including a tuple with other type arguments, is
        /// never equal.
        /// </summary>
        public override bool Equals(object o) { return o is Tuple<T1, T2> && ((Tuple<T1, T2>)o) == this; }
        public bool Equals(Tuple<T1, T2> other) { return other == this; }
        public void Unpack(Action<T1, T2> unpackerDelegate) { unpackerDelegate(Item1, Item2); }
        /// <summary>
        /// Two null references are equal and null never equals a tuple; otherwise both items are
        /// compared with object.Equals.
        /// </summary>
        public static bool operator ==(Tuple<T1, T2> a, Tuple<T1, T2> b) { return object.ReferenceEquals(a, null) ? object.ReferenceEquals(b, null) : !object.ReferenceEquals(b, null) && object.Equals(a.item1, b.item1) && object.Equals(a.item2, b.item2); }
        public static bool operator !=(Tuple<T1, T2> a, Tuple<T1, T2> b) { return !(a == b); }
    }
}
