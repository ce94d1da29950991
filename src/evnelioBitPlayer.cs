namespace App.Choices
{
    /// <summary>
    /// Underlying values follow declaration order from zero, so reordering members changes any
    /// stored or cast numbers.
    /// </summary>
    public enum Direction
    {
        EightBit,
        SixteenBit
    }

    public enum ToggleState
    {
        Disabled,
        Enabled
    }
    public enum Priority
    {
        OneShot,
        Loop,
        ReverseLoop
    }

    /// <summary>
    /// January is zero, not one.
    /// </summary>
    public enum Month
    {
        January,
        February,
        March,
        April,
        May,
        June,
        July,
        August,
        September,
        October,
        November,
        December
    }
}
