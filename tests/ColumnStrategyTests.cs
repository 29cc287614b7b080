/*
 * Checks what the analog value and combo-box column strategies copy from a source cell value into
 * a target during a bulk edit.
 */
using NationalInstruments.DAQmx.SystemDesigner.Controls;
using Xunit;

namespace NationalInstruments.DAQmx.SystemDesigner.SctWindow.Tests
{
    public class ColumnStrategyTests
    {
        [Fact]
        public void AnalogBulkEditTakesSourceValueUnitsAndRangeButKeepsTargetHasValue()
        {
            var source = new PhysicalValue(2.5, "V", -10.0, 10.0);
            // The target differs from the source in every field, so each assertion shows which one
            // was copied; unlike PhysicalValue.DeepCopy, HasValue must stay false.
            var target = new PhysicalValue(0.0, "A", 0.0, 1.0) { HasValue = false };

            new AnalogValueTextColumnStrategy().CopyValue(target, source);

            Assert.Equal(2.5, target.Value);
            Assert.Equal("V", target.Units);
            Assert.Equal(-10.0, target.GetRange().Minimum);
            Assert.Equal(10.0, target.GetRange().Maximum);
            Assert.False(target.HasValue);
        }

        [Fact]
        public void ComboBoxBulkEditTakesOnlySelectedIndex()
        {
            var targetChoices = new[] { "Off", "On", "Auto" };
            var source = new SelectorList(new[] { "A", "B", "C" }, 2);
            var target = new SelectorList(targetChoices, 0);

            new CustomComboBoxColumnStrategy().CopyValue(target, source);

            Assert.Equal(2, target.SelectedIndex);
            // Only the index moves, so the target now selects Auto from its own choices, and its
            // list is still the same instance.
            Assert.Same(targetChoices, target.ItemsSource);
        }
    }
}
