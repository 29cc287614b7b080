// Stand-in for the platform's Range<T>, with the members the library calls.

namespace NationalInstruments.Controls
{
    public class Range<T>
    {
        public Range(T minimum, T maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public T Minimum { get; }

        public T Maximum { get; }
    }
}
