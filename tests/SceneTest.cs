using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneTest
{
    [Fact]
    public void LowCashMessageHidesItselfAfterTwoSeconds()
    {
        GameObject message = null;
        Engine.Register("LowCash", () =>
        {
            message = new GameObject("LowCash");
            message.AddComponent<LowCashHandler>();
        });
        Time.timeScale = 1f;
        UnityEngine.SceneManagement.SceneManager.LoadScene("LowCash");
        for (int i = 0; i < 96; i++) Engine.Step(0.02f);
        Assert.True(message.activeSelf);
        for (int i = 0; i < 10; i++) Engine.Step(0.02f);
        Assert.False(message.activeSelf);
    }
}
