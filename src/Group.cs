/*
 * Groups of the settings list; the names are the tab buttons' tags.
 */
public enum Group
{
    GroupBooster,
    GroupUpgrades,
    GroupMultipliers,
    GroupShop,
}
