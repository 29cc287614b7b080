namespace NationalInstruments.DAQmx.SystemDesigner.Controls.TableCommon
{
    /// <summary>
    /// How DoubleValueFormatter writes a number. CompatibleWithConversion writes text that its
    /// TryParse reads back.
    /// </summary>
    public enum DoubleFormattingMode
    {
        CompatibleWithConversion
    }
}
