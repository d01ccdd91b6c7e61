using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PetriNetBase.CPN
{
    /// <summary>
    /// A bag: each element with its multiplicity. Enumerated as element and count pairs; an
    /// element whose count drops to 0 leaves the bag.
    /// </summary>
    [Serializable]
    public class MultiSet<T> : IEnumerable<KeyValuePair<T, int>>
    {
        private readonly Dictionary<T, int> items = new Dictionary<T, int>();

        public MultiSet()
        {
        }

        public MultiSet(MultiSet<T> other)
        {
            Add(other);
        }

        /// <summary>
        /// Number of different elements.
        /// </summary>
        public int UniqueElementCount
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Number of elements, each counted as often as it is in the bag.
        /// </summary>
        public int Count
        {
            get { return items.Values.Sum(); }
        }

        /// <summary>
        /// How often the element is in the bag.
        /// </summary>
        public int CountOf(T item)
        {
            int count;
            return items.TryGetValue(item, out count) ? count : 0;
        }

        public void Add(T item, int count)
        {
            if (count < 0)
                throw new ArgumentOutOfRangeException("count", "The count cannot be negative.");
            if (count > 0)
                items[item] = CountOf(item) + count;
        }

        public void Add(MultiSet<T> other)
        {
            foreach (KeyValuePair<T, int> pair in other)
                Add(pair.Key, pair.Value);
        }

        /// <summary>
        /// Takes the elements of the other bag out of this one, which must contain them.
        /// </summary>
        public void Remove(MultiSet<T> other)
        {
            if (!Contains(other))
                throw new InvalidOperationException("The multiset does not contain the elements to remove.");
            foreach (KeyValuePair<T, int> pair in other)
            {
                int left = items[pair.Key] - pair.Value;
                if (left == 0)
                    items.Remove(pair.Key);
                else
                    items[pair.Key] = left;
            }
        }

        /// <summary>
        /// True if every element of the other bag is in this one at least as often.
        /// </summary>
        public bool Contains(MultiSet<T> other)
        {
            return other.All(pair => CountOf(pair.Key) >= pair.Value);
        }

        public void Clear()
        {
            items.Clear();
        }

        public IEnumerator<KeyValuePair<T, int>> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
