/*
 * What the reward video being shown pays when it completes.
 */
public enum REWARD_TYPE
{
    NONE,
    BOOSTER2,
    BOOSTER3,
    DOUBLE_REVENUE,
}
