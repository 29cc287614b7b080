using NationalInstruments.Controls;

namespace NationalInstruments.DAQmx.SystemDesigner.Controls
{
    /// <summary>
    /// A measured value with its units and the range it is allowed to take. A value whose HasValue
    /// is false is shown in a disabled cell.
    /// </summary>
    public class PhysicalValue
    {
        private Range<double> _range;

        public PhysicalValue(double value, string units, double minimum, double maximum)
        {
            Value = value;
            Units = units;
            _range = new Range<double>(minimum, maximum);
            HasValue = true;
        }

        public double Value { get; set; }

        public string Units { get; private set; }

        public bool HasValue { get; set; }

        public Range<double> GetRange()
        {
            return _range;
        }

        /// <summary>
        /// Copies every property of other into this value, HasValue included.
        /// </summary>
        public void DeepCopy(PhysicalValue other)
        {
            Value = other.Value;
            Units = other.Units;
            _range = other._range;
            HasValue = other.HasValue;
        }
    }
}
