using System.Collections.Generic;

namespace App.Choices
{
    /// <summary>
    /// An element that is named, numbered in its list, and stored in the bank file as bytes.
    /// </summary>
    public interface IPersistable
    {
        string Name { get; set; }

        int Index { get; set; }

        string ReadFromBytes(List<byte> c, int p, int len);

        List<byte> ToBytes();
    }
}
