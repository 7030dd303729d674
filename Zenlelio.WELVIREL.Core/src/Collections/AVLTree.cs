namespace Zenlelio.WELVIREL.Collections
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Self-balancing binary search tree keyed by IComparable; duplicate keys are ignored and Count
	/// counts only real inserts.
	/// </summary>
	public class AVLTree<T> : IEnumerable<T>
	{
		#region Fields

		/// <summary>
		/// The root is an empty sentinel node (height -1), never null, so all operations can
		/// recurse from it.
		/// </summary>
		private AVLTreeNode _Root = new AVLTreeNode();
		private int _Count = 0;

		#endregion Fields

		#region Constructors

		public AVLTree()
		{
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// key must not be null, since CompareTo is called on it.
		/// </summary>
		public void Insert(IComparable key, T value)
		{
			if (_Root.Insert(key, value))
			{
				_Count++;
			}
		}

		/// <summary>
		/// It is assumed that the objects to be inserted are both keys and values
		/// in that case, they MUST implement IComparable.
		/// This method is used to insert objects which CAN be used as both 
		/// </summary>
		/// <param name="keyobject"></param>
		public void Insert(T keyobject)
		{
			if (keyobject is IComparable)
				this.Insert(keyobject as IComparable, keyobject);
			else
				throw new ArgumentException("If (key == value), value must implement IComparable!");
		}

		// Removes the value which is associated with the given key
		public void Remove(IComparable key)
		{
			// Count drops only when a key was actually found.
			if (_Root.Remove(key))
			{
				_Count--;
			}
		}

		// Returns the value which is associated with the given key
		public object Find(IComparable key)
		{
			// Returns null both for a missing key and for a stored null value, so Contains cannot
			// tell them apart.
			return _Root.Find(key);
		}

		public void Clear()
		{
			_Root = new AVLTreeNode();
			_Count = 0;
		}

		public bool Contains(IComparable key)
		{
			return (_Root.Find(key) != null);
		}

		/// <summary>
		/// Appends values to list in ascending key order without clearing it first.
		/// </summary>
		public void Traverse(List<T> list)
		{
			_Root.Traverse(list, false);
		}

		#endregion Methods

		#region Properties

		// Return true if tree is empty
		public bool Empty => _Root.Empty;

		public int Count => this._Count;

		/// <summary>
		/// The enumerator snapshots the tree at creation, so later changes are not seen.
		/// </summary>
		public IEnumerator<T> GetEnumerator()
			=> new AVLTreeEnumerator(this);

		IEnumerator IEnumerable.GetEnumerator()
			=> GetEnumerator();

		#endregion Properties

		#region Nested Types

		public class AVLTreeNode
		{
			#region Fields

			private IComparable _Key;
			private T _Value;
			private AVLTreeNode _Left;
			private AVLTreeNode _Right;
			/// <summary>
			/// Height -1 marks an empty node; every non-empty node has two non-null children, empty
			/// or not.
			/// </summary>
			private int _Height = -1; // empty nodes have height -1

			#endregion Fields

			#region Constructors

			public AVLTreeNode()
			{
			}

			public AVLTreeNode(IComparable key, T value)
			{
				_Key = key;
				_Value = value; // a new node is always a leaf
				_Height = 0; // therefore its height is 0
				_Left = new AVLTreeNode(); // and it has two empty subtrees
				_Right = new AVLTreeNode();
			}

			#endregion Constructors

			#region Methods

			// Find the value which is associated with the given key
			internal object Find(IComparable key)
			{
				// if this node is not empty
				if (!this.Empty)
				{
					// if the key is less than the key of this node, then search in the left subtree
					if (key.CompareTo(_Key) < 0)
					{
						return _Left.Find(key);
					}
					else if (key.CompareTo(_Key) > 0)
					{
						return _Right.Find(key);
					}
					else
					{
						return _Value;
					}
				}
				// if this node is empty simply return null, indicating that the key is not present in this tree
				else
				{
					return null;
				}
			}

			// Insert value into tree; duplicate keys are ignored
			internal bool Insert(IComparable key, T value)
			{
				bool inserted = false;
				if (this.Empty)
				{
					// After filling an empty node, key equals _Key, so neither branch below runs
					// and inserted stays true.
					_Key = key; _Value = value; _Left = new AVLTreeNode(); _Right = new AVLTreeNode(); inserted = true;
				}
				// Equal keys fall through both branches and return false, keeping the old value.
				if (key.CompareTo(_Key) < 0)
				{
					inserted = _Left.Insert(key, value);
				}
				else if (key.CompareTo(_Key) > 0)
				{
					inserted = _Right.Insert(key, value);
				}
				// Restructuring the tree
				this.SetHeight();
				this.Rebalance();
				return inserted;
			}

			/**
			 *	Removal of a node from an AVL tree is more difficult than inserting a new node into the tree.
			 *	Consider the removal of a node A from an AVL tree.
			 *	Case 1: A is a leaf => It can be simply removed
			 *	Case 2: A has exactly one (nonempty) child node => A can be removed by bypassing the node (i.e. replacing the node with its nonempty child node).
			 *	Case 3: A has two nonempty child nodes => Find a node C which is the logical successor of A, which is either the minimal node within the right subtree, or the maximal node within the left subtree.
			 *	Also in this case it is reasonable to replace A by C in order to preserve the order.
			 *	Note: Besides the ordering an AVL tree is also expected to be balanced.
			 *	Therefore, if necessary, rebalancing must be performed once recursion has finished.
			 *	Recursively remove the value from the tree; return true if found
			 *	element is removed, false if not found
			 */
			internal bool Remove(IComparable key)
			{
				bool removed = false;
				if (!this.Empty)
				{
					if (key.CompareTo(_Key) < 0)
					{
						// if the key is smaller than the key of this node, delete it in the left subtree
						removed = _Left.Remove(key);
					}
					else if (key.CompareTo(_Key) > 0)
					{
						// if the key is greater than the key of this node, delete it in the right subtree
						removed = _Right.Remove(key);
					}
					else
					{
						// if we found the node
						removed = true;

						// If the node is a leaf, no rebalancing or rotation
						// of the tree needs to be performed since all subtrees remain empty
						if (_Height == 0)
						{
							// The leaf becomes empty in place; children are set to null, not to
							// empty nodes.
							_Key = null;
							_Value = default(T);
							_Height = -1;
							_Left = null;
							_Right = null;
						}
						// If the node has exactly one non-empty subtree, that child replaces it
						else if (Left.Empty || Right.Empty)
						{
							if (Right.Empty)
							{
								// The child is a leaf here, since a balanced node with one empty
								// side has a child of height at most 0; copying it and emptying
								// that side is enough.
								_Key = _Left.Key;
								_Value = _Left.Value;
								_Left = new AVLTreeNode();
							}
							else
							{
								_Key = _Right.Key;
								_Value = _Right.Value;
								_Right = new AVLTreeNode();
							}
						}
						else
						{
							// find the minimal value of the right subtree
							AVLTreeNode successor = _Right.Minimum();
							_Key = successor.Key;
							_Value = successor.Value;
							// The successor is removed from the right subtree after its key and
							// value were copied up, so the order is preserved.
							_Right.Remove(successor.Key);
						}
					}
				}
				if (removed)
				{
					// Restructuring the tree
					if (_Left != null && !_Left.Empty)
					{
						_Left.SetHeight();
						_Left.Rebalance();
					}
					if (_Right != null && !Right.Empty)
					{
						_Right.SetHeight();
						_Right.Rebalance();
					}
					// Skipped for a node just emptied, whose children are null and whose height
					// must stay -1.
					if (_Left != null && _Right != null)
					{
						SetHeight();
						Rebalance();
					}
				}
				// notify that the node has been removed, return the return value
				return removed;
			}

			// Return minimal AVLTreeNode of at node (should always be the left-most node)
			private AVLTreeNode Minimum()
			{
				// Follows left children only, giving the smallest key in this subtree.
				if (!_Left.Empty && _Left._Key.CompareTo(Key) < 0)
				{
					// if the left subtree is non-empty and its key is smaller than the key of this node, then recursively search
					// in the left subtree
					return _Left.Minimum();
				}
				else
				{
					// if this node has no left children, it is the smallest node, i.e. its left child is empty
					return this;
				}
			}

			// Set the height of this node to one greater than the maximum height of its children
			private void SetHeight()
			{
				// For example, child heights 2 and 0 give height 3.
				_Height = System.Math.Max(_Left.Height, _Right.Height) + 1;
			}

			private void Rebalance()
			{
				int balance = this.Balance;
				// Balance is right height minus left height; AVL allows -1, 0 or 1.
				if (-1 <= balance && balance <= 1)
				{
					// Tolerable
					return;
				}
				if (balance > 1)
				{
					// Right-right case needs one rotation; right-left case first rotates the
					// child.
					if (_Right.Balance >= 0)
					{
						this.RotateLeft();
						return;
					}
					_Right.RotateRight();
					RotateLeft();
					return;
				}
				if (_Left.Balance <= 0)
				{
					RotateRight();
					return;
				}
				_Left.RotateLeft();
				RotateRight();
			}

			private void RotateLeft()
			{
				// Rotation swaps keys and values between nodes instead of relinking the parent, so
				// this node object stays the subtree root.
				AVLTreeNode left = _Left;
				AVLTreeNode rightLeft = _Right.Left;
				AVLTreeNode rightRight = _Right.Right;
				IComparable currentKey = _Key;
				T currentValue = _Value;
				IComparable rightKey = _Right.Key;
				T rightValue = _Right.Value;
				_Left = _Right;
				_Left.Key = currentKey;
				_Left.Value = currentValue;
				_Left.Left = left;
				_Left.Right = rightLeft;
				_Right = rightRight;
				_Key = rightKey;
				_Value = rightValue;
				// The lowered node's height must be set before this node's, which depends on it.
				_Left.SetHeight();
				SetHeight();
			}

			private void RotateRight()
			{
				AVLTreeNode leftLeft = _Left.Left;
				AVLTreeNode leftRight = _Left.Right;
				AVLTreeNode right = _Right;
				IComparable leftKey = _Left.Key;
				T leftValue = _Left.Value;
				IComparable currentKey = _Key;
				T currentValue = _Value;
				_Key = leftKey;
				_Value = leftValue;
				_Right = _Left;
				_Left = leftLeft;
				_Right.Left = leftRight;
				_Right.Right = right;
				_Right.Key = currentKey;
				_Right.Value = currentValue;
				_Right.SetHeight();
				SetHeight();
			}

			internal void Traverse(List<T> list, bool rightBranch)
			{
				if (!this.Empty)
				{
					// if (1) rightBranch == true AND (2) left is empty then we add current first
					if (rightBranch && _Left.Empty)
					{
						// add current
						list.Add(_Value);
					}
					if (!_Left.Empty)
					{
						_Left.Traverse(list, false);
					}
					if (!rightBranch || rightBranch && !_Left.Empty)
					{
						list.Add(_Value);
					}
					if (!_Right.Empty)
					{
						_Right.Traverse(list, true);
					}
				}
			}

			#endregion Methods

			#region Properties

			public bool Empty
			{
				get => _Height == -1;
			}

			internal IComparable Key
			{
				get => _Key;
				set => _Key = value;
			}

			internal T Value
			{
				get => _Value;
				set => _Value = value;
			}

			internal AVLTreeNode Left
			{
				get => _Left;
				set => _Left = value;
			}

			internal AVLTreeNode Right
			{
				get => _Right;
				set => _Right = value;
			}

			internal int Height
			{
				get => _Height;
			}

			private int Balance
			{
				get
				{
					if (this.Empty)
						return 0;
					else
					{
						return _Right.Height - _Left.Height;
					}
				}
			}

			#endregion Properties
		}

		private class AVLTreeEnumerator : IEnumerator<T>
		{
			private AVLTree<T> _Tree;
			private int _Counter;
			private List<T> _Traversed;

			/// <summary>
			/// Traverses the whole tree up front, costing O(n) time and memory per enumerator.
			/// </summary>
			public AVLTreeEnumerator(AVLTree<T> tree)
			{
				_Tree = tree;
				_Traversed = new List<T>();
				_Tree.Traverse(_Traversed);
				this._Counter = -1;
			}

			public void Reset() => this._Counter = -1;

			object IEnumerator.Current => this.Current;

			public bool MoveNext()
			{
				this._Counter++;
				return this._Counter < this._Traversed.Count;
			}

			/// <summary>
			/// Reading before MoveNext or after it returns false throws from the list indexer.
			/// </summary>
			public T Current => this._Traversed[this._Counter];

			public void Dispose()
			{
				this._Traversed.Clear();
				this._Traversed = null;
				this._Tree = null;
				this._Counter = -1;
			}
		}

		#endregion Nested Types
	}
}
