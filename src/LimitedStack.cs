using System.Collections.Generic;

using PetriNetBase;

namespace PetriTool
{
    /// <summary>
    /// LIFO store of cloned nets: the newest sits at index 0, and once capacity is reached the
    /// oldest, at the end of the list, is dropped.
    /// </summary>
    public class LimitedStack
    {
        private int capacity;
        private List<PetriNet> items;

        public int Capacity
        {
            set
            { capacity = value; }
            get
            { return capacity; }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public LimitedStack()
        {
            capacity = int.MaxValue;
            items = new List<PetriNet>();
        }

        public LimitedStack(int capacity)
        {
            this.capacity = capacity;
            items = new List<PetriNet>();
        }

        public bool ElementAvailable()
        {
            return (items.Count > 0);
        }

        /// <summary>
        /// This method clones the given petri net and keeps this clone.
        /// This prevents the weired case that the pushed element is modified after the push operation,
        /// which lead to a messed stack.
        /// </summary>
        public void Push(PetriNet pn)
        {
            // A capacity of zero stores nothing.
            if (capacity == 0) return;
            // Makes room before inserting: with capacity 3 and three entries, the oldest is
            // removed and the new clone goes to the front. After a lowered capacity, all the
            // entries beyond it go.
            while (items.Count >= capacity)
                items.RemoveAt(items.Count - 1);
            PetriNet pnCopy = (PetriNet)pn.Clone();
            if (items.Count == 0)
            {
                items.Add(pnCopy);
                return;
            }
            items.Insert(0, pnCopy);
        }

        /// <summary>
        /// Pops the last pushed element in a normal LIFO way.
        /// </summary>
        public PetriNet Pop()
        {
            // Returns null when the stack is empty.
            PetriNet pn = null;
            if (items.Count > 0)
            {
                pn = items[0];
                items.RemoveAt(0);
            }
            return pn;
        }

        public void Clear()
        {
            items.Clear();
        }
    }
}
