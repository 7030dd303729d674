/*
 * Pairs a value with a flag that tells whether it has been set. The default constructor starts
 * invalid with default(T), while the other two constructors set or copy both the value and the
 * flag.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ValueWithValidity<T>
    {
        private bool isValid;
        private T value;

        public ValueWithValidity()
        {
        }

        public ValueWithValidity(T initValue)
        {
            value = initValue;
            isValid = true;
        }

        public ValueWithValidity(ValueWithValidity<T> original)
        {
            value = original.value;
            isValid = original.isValid;
        }

        public bool IsValid { get { return isValid; } }
        public T Value
        {
            get
            {
                return value;
            }

            // Any assignment, including null or default(T), marks the value valid.
            set
            {
                this.value = value;
                isValid = true;
            }
        }

        /// <summary>
        /// Restores the state left by the default constructor, so Value then returns default(T).
        /// </summary>
        public void Invalidate()
        {
            isValid = false;
            value = default(T);
        }
    }
}
