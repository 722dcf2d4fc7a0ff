/*
 * Result codes; enumOK is zero and each error code is non-zero.
 */
namespace _9499.GUI
{
    public enum RetCodeEnum
    {
        enumOK = 0,
        enumErrorUsedUnknownPowerSupply = 1,
        enumErrorUsedUnknownTrunkDevice = 2,
        enumErrorTooManyProjectsOpen = 3,
        enumErrorUnspecifiedError = 4
    }
}
