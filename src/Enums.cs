/*
 * Four enums with default zero-based values, so member order sets each integer and reordering
 * changes them.
 */
namespace App.Choices
{
    public enum BitDepth
    {
        EightBit,
        SixteenBit
    }

    public enum ToggleState
    {
        Disabled,
        Enabled
    }
    public enum LoopMode
    {
        OneShot,
        Loop,
        ReverseLoop
    }

    /// <summary>
    /// C is zero, not one.
    /// </summary>
    public enum Note
    {
        C,
        CSharp,
        D,
        DSharp,
        E,
        F,
        FSharp,
        G,
        GSharp,
        A,
        ASharp,
        /// <summary>
        /// B is eleven, the last semitone.
        /// </summary>
        B
    }
}
