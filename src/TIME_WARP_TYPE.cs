/*
 * The time warps that diamonds buy.
 */
public enum TIME_WARP_TYPE
{
    FOUR_HOURS,
    ONE_DAY,
    SEVEN_DAYS,
}
