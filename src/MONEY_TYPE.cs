/*
 * What a piece leaving through the exit barrier pays for.
 */
public enum MONEY_TYPE
{
    BRICK,
    DIAMOND,
}
