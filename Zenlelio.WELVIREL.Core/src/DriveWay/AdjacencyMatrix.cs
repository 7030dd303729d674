/*
 * Stores weighted, directed connections between numbered nodes sparsely and combines several such
 * stores into one read-only view. AdjacencyMatrix keeps only the cells written to it and reads any
 * unwritten cell as 0. CompoundAdjacencyMatrix asks its matrices in sequence for a cell, and the
 * first matrix that holds the cell wins. It reports 0 for a cell whose row or column node is
 * locked, or whose (row, column) pair has been disabled. AdjacencyNode carries a node's kind, an
 * ID and its lock flag.
 */
using System;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.DriveWay
{
    /// <summary>
    /// Serves as the dictionary key for a cell. The struct has no overridden equality, so its
    /// default value equality makes two indices with the same row and column the same key.
    /// </summary>
    public struct AdjacencyIndex
    {
        private int _Row;
        private int _Column;

        public AdjacencyIndex(int row, int column)
        {
            _Row = row;
            _Column = column;
        }

        public int Row { get { return _Row; } }
        public int Column { get { return _Column; } }
    }

    public class AdjacencyMatrix
    {
        private Dictionary<AdjacencyIndex, double> _A = new Dictionary<AdjacencyIndex, double>();

        public AdjacencyMatrix()
        {
        }

        /// <summary>
        /// Setting a cell never writes its mirror cell, so callers that want symmetry must set both
        /// (row, column) and (column, row).
        /// </summary>
        public double this[int row, int column]
        {
            get
            {
                AdjacencyIndex key = new AdjacencyIndex(row, column);
                if (_A.ContainsKey(key))
                {
                    return _A[key];
                }
                return 0;
            }
            set
            {
                AdjacencyIndex key = new AdjacencyIndex(row, column);
                _A[key] = value;
            }
        }

        /// <summary>
        /// Unlike the indexer, this tells an unwritten cell apart from one that was stored as 0.
        /// </summary>
        public bool TryGetValue(int row, int column, out double value)
        {
            AdjacencyIndex key = new AdjacencyIndex(row, column);
            if (_A.ContainsKey(key))
            {
                value = _A[key];
                return true;
            }
            value = 0;
            return false;
        }
    }

    public class CompoundAdjacencyMatrix
    {
        private readonly IEnumerable<AdjacencyMatrix> _Matrices;
        private readonly HashSet<AdjacencyIndex> _Disabled = new HashSet<AdjacencyIndex>();
        private readonly AdjacencyNode[] _Nodes;

        public CompoundAdjacencyMatrix(IEnumerable<AdjacencyMatrix> matrices, AdjacencyNode[] nodes)
        {
            _Matrices = matrices;
            _Nodes = nodes;
        }

        /// <summary>
        /// _Nodes is indexed by row and column, so both must lie within the node array. A stored 0
        /// in an earlier matrix ends the search and hides any later matrix's value for that cell.
        /// </summary>
        public double this[int row, int column]
        {
            get
            {
                double value = 0;
                if (!_Nodes[row].Locked && !_Nodes[column].Locked && !_Disabled.Contains(new AdjacencyIndex(row, column)))
                {
                    foreach (AdjacencyMatrix current in _Matrices)
                    {
                        if (current.TryGetValue(row, column, out value))
                        {
                            break;
                        }
                    }
                }
                return value;
            }
        }

        /// <summary>
        /// Disabling works per direction: Enable(a, b, false) leaves (b, a) readable. Repeating a
        /// call with the same arguments has no further effect.
        /// </summary>
        public void Enable(int from, int to, bool enabled)
        {
            if (!enabled)
            {
                AdjacencyIndex index = new AdjacencyIndex(from, to);
                if (!_Disabled.Contains(index))
                {
                    _Disabled.Add(index);
                }
            }
            else
            {
                AdjacencyIndex index = new AdjacencyIndex(from, to);
                if (_Disabled.Contains(index))
                {
                    _Disabled.Remove(index);
                }
            }
        }
    }

    /// <summary>
    /// In the routing graph, ID is an index into the body's edge list for edge nodes and 0 for the
    /// start and destination nodes.
    /// </summary>
    public struct AdjacencyNode
    {
        private EAdjacencyNodeType _Type;
        private int _ID;
        private bool _Locked;

        public AdjacencyNode(EAdjacencyNodeType type, int id, bool locked)
        {
            _Type = type;
            _ID = id;
            _Locked = locked;
        }

        public EAdjacencyNodeType Type { get { return _Type; } }
        public int ID { get { return _ID; } }
        public bool Locked { get { return _Locked; } }
    }
}
