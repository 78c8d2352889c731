/*
 * Told when a settings item is held long enough and when it is released.
 */
public interface SettingButtonDelegate
{
    void ItemPressed(SettingButton b);
    void ItemPressCanceled();
}
