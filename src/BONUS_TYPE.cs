/*
 * The kinds of bonus popup.
 */
public enum BONUS_TYPE
{
    LEVEL_UP,
    SLEEP_AMOUNT,
    SOLD_BONUS,
    TIME_WARP,
}
