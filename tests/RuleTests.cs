/*
 * Pins down edge cases of purchases, level unlocking, hit cooldowns, enemy death and the low
 * health prompt by playing the same scenes as the job tests and reading prefs, statics and
 * component fields.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : PlayTest
{
    [Fact]
    public void PurchaseTakesCashOnlyWhenThereIsEnoughAndOnlyRaisesTheUnlockCount()
    {
        // 400 is below the 500 of OnBuy 1, so neither buy takes cash or unlocks; with 1500, buying
        // 2 then 1 spends 1000 + 500 and leaves the count at 3 rather than lowering it.
        PlayerPrefs.SetInt("Current Cash", 400);
        Load("Menu");
        Click("MenuHandler", "OnButton", "Play");
        Click("CharacterScreen", "OnBuy", 1);
        Assert.Equal(400, PlayerPrefs.GetInt("Current Cash"));
        Assert.Equal(0, PlayerPrefs.GetInt("Cars Unlocked"));
        Assert.True(Obj("LowCash").activeSelf);
        Obj("LowCash").SetActive(false);
        Click("CharacterScreen", "OnBuy", 3);
        Assert.Equal(400, PlayerPrefs.GetInt("Current Cash"));
        Assert.True(Obj("LowCash").activeSelf);

        PlayerPrefs.SetInt("Current Cash", 1500);
        Click("CharacterScreen", "OnBuy", 2);
        Click("CharacterScreen", "OnBuy", 1);
        Assert.Equal(0, PlayerPrefs.GetInt("Current Cash"));
        Assert.Equal(3, PlayerPrefs.GetInt("Cars Unlocked"));
    }

    [Fact]
    public void LevelUnlockerNeverLowersAndLevelTenUnlocksNothing()
    {
        // Each call raises Levels Unlocked to the next level only when that is higher and never
        // past 10, yet pays 100 every time: three calls give 300.
        StartGame(9);
        var master = Obj("GameController").GetComponent<LevelMasterHandler>();
        master.LevelUnlocker();
        Assert.Equal(10, PlayerPrefs.GetInt("Levels Unlocked"));
        MenuHandler.levelIndex = 1;
        master.LevelUnlocker();
        Assert.Equal(10, PlayerPrefs.GetInt("Levels Unlocked"));
        PlayerPrefs.SetInt("Levels Unlocked", 3);
        MenuHandler.levelIndex = 10;
        master.LevelUnlocker();
        Assert.Equal(3, PlayerPrefs.GetInt("Levels Unlocked"));
        Assert.Equal(300, PlayerPrefs.GetInt("Current Cash"));
    }

    [Fact]
    public void EachHitTypeHasItsOwnOneSecondCooldown()
    {
        StartGame(1);
        Wait(2f);
        var health = Enemies[0].GetComponent<EnemyHealthHandler>();
        // Timeline: the punch at 0 takes 25, the punch at 0.6 s is ignored, the kick at 0.7 s
        // takes 25, and the punch at 1.3 s, over 1 s after the first, takes 25.
        Click("Canvas", "Punch");
        Wait(0.6f);
        Click("Canvas", "Punch");
        Wait(0.1f);
        Assert.Equal(75f, health.currentHealth);
        Click("Canvas", "Kick");
        Wait(0.1f);
        Assert.Equal(50f, health.currentHealth);
        Wait(0.5f);
        Click("Canvas", "Punch");
        Wait(0.1f);
        Assert.Equal(25f, health.currentHealth);
    }

    [Fact]
    public void EnemyDeathIsHandledOnce()
    {
        StartGame(4);
        Assert.Equal(2, LevelMasterHandler.targetEnemies);
        GameObject enemy = Enemies[0];
        // Damage of 150 must lower the target count by exactly one; the enemy loses its collider
        // and is removed by about 3.1 s.
        enemy.GetComponent<EnemyHealthHandler>().ReduceHealth(150);
        Wait(1f);
        Assert.Equal(1, LevelMasterHandler.targetEnemies);
        Assert.False(enemy.GetComponent<CapsuleCollider>().enabled);
        Wait(2.1f);
        Assert.DoesNotContain(enemy, Enemies);

        StartGame(1, survival: true);
        Click("GameController", "OnObjectiveNext");
        Wait(1.1f);
        Enemies[0].GetComponent<EnemyHealthHandler>().ReduceHealth(100);
        Wait(1f);
        // A survival kill counts once for the leaderboard and pays 10 cash.
        Assert.Equal(1, LevelMasterHandler.enemiesKilledForLeaderboard);
        Assert.Equal(10, PlayerPrefs.GetInt("Current Cash"));
    }

    [Fact]
    public void LowHealthPromptDoesNotReturnAfterDeclining()
    {
        StartGame(1);
        Enemies[0].transform.position = new Vector3(100, 0, 0);
        PlayerReaction.playerHealth = 5;
        Wait(0.02f);
        // Declining hides the prompt and resumes time, and a lower health later must not show it
        // again.
        Click("GameController", "OnCross");
        Assert.False(Obj("LowHealth").activeSelf);
        Assert.Equal(1f, Time.timeScale);
        PlayerReaction.playerHealth = 4;
        Wait(0.1f);
        Assert.False(Obj("LowHealth").activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }
}
