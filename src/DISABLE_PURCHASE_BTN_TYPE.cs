/*
 * Why an upgrade's purchase button is shown disabled: maxed, level too low, or its price.
 */
public enum DISABLE_PURCHASE_BTN_TYPE
{
    MAX,
    REQ_LV,
    REQ_MONEY,
}
