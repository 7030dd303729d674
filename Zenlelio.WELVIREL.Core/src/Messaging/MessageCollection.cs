#region Using Directives

using System.Collections;
using System.Collections.Generic;

using Zenlelio.WELVIREL.Collections;

#endregion

namespace Zenlelio.WELVIREL.Messaging
{
    /// <summary>
    /// Every member forwards to a LinkedSet&lt;Message&gt;, so duplicate handling and enumeration
    /// order are those of LinkedSet.
    /// </summary>
    internal class MessageCollection : ICollection<Message>, IReadOnlyCollection<Message>
    {
        #region Private Fields

        private readonly LinkedSet<Message> _Messages = new LinkedSet<Message>();

        #endregion

        #region Construction

        /// <summary>
        /// Starts empty.
        /// </summary>
        public MessageCollection()
        {
        }

        #endregion
        
        #region Public Methods

        /// <summary>
        /// Adds an item to the <see cref="Messages"/>.
        /// </summary>
        /// <param name="message">The object to add to the <see cref="Messages"/>.</param>
        
        public void Add(Message message)
        {
            // ICollection.Add returns void, so a caller is not told whether the message was
            // actually added.
            _Messages.Add(message);
        }

        /// <summary>
        /// Removes all items from the <see cref="Messages"/>.
        /// </summary>

        public void Clear()
        {
            _Messages.Clear();
        }

        /// <summary>
        /// Determines whether the <see cref="Messages"/> contains a specific value.
        /// </summary>
        /// <param name="message">The object to locate in the <see cref="Messages"/>.</param>
        /// 
        /// <returns>
        /// true if item is found in the <see cref="Messages"/>; otherwise, false.
        /// </returns>
        /// 

        public bool Contains(Message message)
        {
            return _Messages.Contains(message);
        }

        /// <summary>
        /// Copies the elements of the <see cref="Messages"/> to an System.Array,
        /// starting at a particular System.Array index.
        /// </summary>
        /// <param name="array">
        /// The one-dimensional System.Array that is the destination of the elements
        /// copied from <see cref="Messages"/>. The System.Array must have zero-based indexing.
        /// </param>
        /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
        
        public void CopyTo(Message[] array, int arrayIndex)
        {
            // Forwards unchanged; bounds checking of array and arrayIndex is left to LinkedSet.
            _Messages.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Gets the number of elements contained in the <see cref="Messages"/>.
        /// </summary>
        /// 
        /// <returns>
        /// The number of elements contained in the <see cref="Messages"/>.
        /// </returns>
        /// 

        public int Count
        {
            get { return _Messages.Count; }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="Messages"/> is read-only.
        /// </summary>
        /// 
        /// <returns>
        /// true if the <see cref="Messages"/> is read-only; otherwise, false.
        /// </returns>
        /// 

        public bool IsReadOnly
        {
            // Always false; the collection accepts Add, Remove and Clear.
            get { return false; }
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="Messages"/>.
        /// </summary>
        /// <param name="message">The object to remove from the <see cref="Messages"/>.</param>
        /// 
        /// <returns>
        /// true if item was successfully removed from the <see cref="Messages"/>; otherwise, false.
        /// This method also returns false if item is not found in the original <see cref="Messages"/>.
        /// </returns>

        public bool Remove(Message message)
        {
            return _Messages.Remove(message);
        }

        /// <summary>
        /// Returns an <see cref="IEnumerator{Message}"/> that iterates
        /// through the <see cref="Message"/>.
        /// </summary>
        /// 
        /// <returns>
        /// A <see cref="IEnumerator{Message}"/> that can be used to iterate through the <see cref="Message"/>.
        /// </returns>

        public IEnumerator<Message> GetEnumerator()
        {
            return _Messages.GetEnumerator();
        }

        /// <summary>
        /// Non-generic enumeration uses the same enumerator as the generic one.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
