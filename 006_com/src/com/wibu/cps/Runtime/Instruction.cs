/*
 * Byte-sized opcodes 0 to 16, declared out of numeric order. RecordEntry.WriteBody handles every
 * value except None.
 */
namespace com.wibu.cps.Runtime
{
    public enum Instruction : byte
    {
        None = 0,
        Op4 = 4,
        Op5 = 5,
        Op8 = 8,
        Op10 = 10,
        Op12 = 12,
        Op13 = 13,
        Op2 = 2,
        Op3 = 3,
        Op6 = 6,
        Op7 = 7,
        Op9 = 9,
        Op11 = 11,
        Op14 = 14,
        Op15 = 15,
        Op16 = 16,
        Op1 = 1
    }
}
