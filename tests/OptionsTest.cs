/*
 * Checks that the options view opens from its button and closes from its own close button.
 */
using Xunit;

public class OptionsTest : GameTest
{
    [Fact]
    public void TheOptionsButtonOpensTheOptionsViewAndItsCloseButtonClosesIt()
    {
        Start();

        Assert.True(Click("OptionsBtn"));
        Assert.True(Manager.optionsView.gameObject.activeSelf);

        Assert.True(Click("CloseBtn"));
        Assert.False(Manager.optionsView.gameObject.activeSelf);
    }
}
