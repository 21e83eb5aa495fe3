/*
 * Assign a new value through a ref only when it differs from the current one and return true only
 * when something changed, letting callers skip work when nothing did.
 */
namespace UiParticles
{
    internal static class SetPropertyUtility
    {
        public static bool SetColor(ref UnityEngine.Color currentValue, UnityEngine.Color newValue)
        {
            // Compares channels with exact float equality, so any tiny difference counts as a
            // change.
            if (currentValue.r == newValue.r &&
                currentValue.g == newValue.g &&
                currentValue.b == newValue.b &&
                currentValue.a == newValue.a)
            {
                return false;
            }

            currentValue = newValue;
            return true;
        }

        public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct
        {
            if (currentValue.Equals(newValue))
            {
                return false;
            }

            currentValue = newValue;
            return true;
        }

        public static bool SetClass<T>(ref T currentValue, T newValue) where T : class
        {
            // Two nulls count as equal; a null current value with a non-null new value is
            // assigned.
            if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue)))
            {
                return false;
            }

            currentValue = newValue;
            return true;
        }
    }
}
