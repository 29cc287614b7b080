using NationalInstruments.Controls;

namespace NationalInstruments.DAQmx.SystemDesigner.Controls
{
    /// <summary>
    /// A measured value with its units and the range it is allowed to take. A value whose HasValue
    /// is false is shown in a disabled cell.
    /// </summary>
    public class PhysicalValue
    {
        private double _minimum;
        private double _maximum;

        public PhysicalValue(double value, string units, double minimum, double maximum)
        {
            Value = value;
            Units = units;
            _minimum = minimum;
            _maximum = maximum;
            HasValue = true;
        }

        public double Value { get; set; }

        public string Units { get; private set; }

        public bool HasValue { get; set; }

        public Range<double> GetRange()
        {
            return new Range<double>(_minimum, _maximum);
        }

        /// <summary>
        /// Copies every property of other into this value, HasValue included.
        /// </summary>
        public void DeepCopy(PhysicalValue other)
        {
            Value = other.Value;
            Units = other.Units;
            _minimum = other._minimum;
            _maximum = other._maximum;
            HasValue = other.HasValue;
        }
    }
}
