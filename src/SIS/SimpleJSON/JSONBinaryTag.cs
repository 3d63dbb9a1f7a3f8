/*
 * Tags binary JSON node kinds with values 1 to 7, so zero names no tag.
 */
using System;

namespace SIS.SimpleJSON
{
    public enum JSONBinaryTag
    {
        Array = 1,
        Class = 2,
        Value = 3,
        IntValue = 4,
        DoubleValue = 5,
        BoolValue = 6,
        FloatValue = 7
    }
}
