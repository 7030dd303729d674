/*
 * Wraps a Guid used as a message id and can tell whether it is a help id: non-zero, with only its
 * first four bytes set. ToHelpId prints such an id as a number.
 */
using System;

namespace Zenlelio.WELVIREL.Messaging
{
    public class MessageId
    {
        private readonly Guid _Id;

        public MessageId(Guid id)
        {
            _Id = id;
        }

        public bool IsHelpId
        {
            get
            {
                var bytes = _Id.ToByteArray();
                // The all-zero Guid is excluded even though its trailing bytes are zero.
                if (IsZero(bytes)) return false;
                
                // Bytes 4 to 15 must be zero; bytes 0 to 3 carry the value.
                for (var i = 4; i < bytes.Length; i++)
                {
                    if (bytes[i] != 0)
                        return false;
                }
                return true;
            }
        }

        public string ToHelpId()
        {
            // Reads bytes 0 to 3 as an Int32 in BitConverter's byte order. For example, bytes 2A
            // 00 00 00 on a little-endian machine give "42".
            return BitConverter.ToInt32(_Id.ToByteArray(), 0).ToString();
        }

        internal void Serialize(XmlElementStreamWriter writer)
        {
            writer.AppendElement("Id", _Id);
        }

        public static implicit operator Guid(MessageId id)
        {
            return id._Id;
        }

        private bool IsZero(byte[] array)
        {
            for (var i = 0; i < array.Length; i++)
            {
                if (array[i] != 0) return false;
            }
            return true;
        }

        public override string ToString()
        {
            return _Id.ToString(); 
        }
    }
}
