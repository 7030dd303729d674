/*
 * Stores a fixed number of boolean flags packed 32 to each int, with an indexer that checks
 * indexes against the flag count and a copy constructor that copies the packed words into a new
 * array.
 */
using System;
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.DriveWay
{
    /// <summary>
    /// BitField class.
    /// </summary>
    public class BitField
    {
        private int[] _Data;
        private int _Count;

        public BitField(int count)
        {
            _Count = count;
            // The word count is ((count-1)>>5)+1, so 32 flags need one word and 33 need two. A
            // count of 0 gives (-1>>5)+1 = 0 words.
            _Data = new int[((count - 1) >> 5) +1 ];
        }

        public BitField(BitField bitfield)
        {
            _Count = bitfield._Count;
            _Data = new int[bitfield._Data.Length];
            bitfield._Data.CopyTo(_Data, 0);
        }

        public int Count
        {
            get
            {
                return _Count;
            }
        }

        public bool this[int index]
        {
            get
            {
                if (index < 0 || index >= _Count)
                {
                    throw new IndexOutOfRangeException();
                }

                // C# uses only the low five bits of an int shift count, so 1 << index picks bit
                // (index mod 32). For example, index 37 reads word 1, bit 5.
                return (_Data[index >> 5] & (1 << index)) != 0; 
            }
        
            set
            {
                if (index < 0 || index >= _Count)
                {
                    throw new IndexOutOfRangeException();
                }

                if (value)
                {
                    _Data[index >> 5] |= 1 << index;
                }
                else
                {
                    _Data[index >> 5] &= ~(1 << index);
                }
            }
        }
    }
}
