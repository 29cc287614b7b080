namespace NationalInstruments.DAQmx.SystemDesigner.Controls.TableCommon
{
    /// <summary>
    /// Which metric prefix DoubleValueFormatter puts before the unit. None writes the plain unit.
    /// </summary>
    public enum MetricValueFormat
    {
        None
    }
}
