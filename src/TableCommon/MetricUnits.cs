namespace NationalInstruments.DAQmx.SystemDesigner.Controls.TableCommon
{
    /// <summary>
    /// The unit that DoubleValueFormatter writes after a value, such as "V". The cells give no
    /// name for it.
    /// </summary>
    public class MetricUnits
    {
        public MetricUnits(string symbol, string name)
        {
            Symbol = symbol;
        }

        public string Symbol { get; }
    }
}
