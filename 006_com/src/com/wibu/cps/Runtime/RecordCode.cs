/*
 * Byte-sized codes 0 to 15, with None as zero, listed out of numeric order.
 */
namespace com.wibu.cps.Runtime
{
    public enum RecordCode : byte
    {
        None = 0,
        Code4 = 4,
        Code14 = 14,
        Code13 = 13,
        Code3 = 3,
        Code15 = 15,
        Code1 = 1,
        Code2 = 2,
        Code12 = 12,
        Code8 = 8,
        Code6 = 6,
        Code5 = 5,
        Code7 = 7,
        Code9 = 9,
        Code10 = 10,
        Code11 = 11
    }
}
