/*
 * Checks the music, the character body, the enemy and the leaderboard, each on a freshly reset
 * engine holding only the objects that test builds. BodyManager reads the static
 * GameManager.GameData, so Body writes it before each BodyStart. The leaderboard reads and writes
 * PlayerPrefs, whose values stay in memory across the engine's Reset, so that test first calls
 * DeleteAll.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>The music, the character body, the enemy and the leaderboard, each from its own start.</summary>
public class GameTests
{
    [Fact]
    public void BgmPlaysOneOfItsTwoClips()
    {
        Engine.Reset();
        AudioSource audioSource = Scene.GameManager().GetComponent<AudioSource>();
        // One Step runs BGM's Start, which leaves one of the two clips on the AudioSource and
        // plays it.
        Engine.Step();
        Assert.Contains(audioSource.clip.name, new[] { "bgm1", "bgm2" });
        Assert.True(audioSource.isPlaying);
    }

    /// <summary>
    /// The type indexes BodyLevels, which has five slots, so types 1 to 4 fit. Each call adds a new
    /// "Player" object, since nothing resets the scene between calls.
    /// </summary>
    static BodyManager Body(int type, int level)
    {
        GameManager.GameData.SelectedBodyType = type;
        GameManager.GameData.BodyLevels[type] = level;
        BodyManager body = new GameObject("Player").AddComponent<BodyManager>();
        body.BodyStart();
        return body;
    }

    [Fact]
    public void BodyStartAppliesTheSelectedTypeAndLevelWithoutStacking()
    {
        Engine.Reset();
        BodyManager body = Body(1, 4);
        // A second BodyStart must give the same values as one. Type 1 at level 4 gives 3 s
        // invisibility every 6.4 s and a 1.5 movement factor.
        body.BodyStart();
        Assert.Equal((1, 4), (body.BodyType(), body.Level()));
        Assert.Equal((3f, 6.4f, 1.5f), (body.invisDuration, body.invisCooldown, body.MoveMG()));

        body = Body(2, 3);
        Assert.Equal((2f, true, 0f), (body.fireRate, body.hasChargeShot, body.doubleShotChance));

        body = Body(3, 2);
        // Called twice again: type 3 at level 2 still gives a penetration of 3 and a bullet speed
        // of 10.2.
        body.BodyStart();
        Assert.Equal((3, 10.2f), (body.bulletPenetration, body.BulletSpeed()));

        body = Body(4, 4);
        Assert.Equal((3f, true), (body.freezeDuration, body.preventBombOnFrozenKill));
    }

    [Fact]
    public void TheFirstBodyTurnsInvisibleEveryCooldownForItsDuration()
    {
        Engine.Reset();
        BodyManager body = Body(1, 1);
        body.spriteRenderer = new[] { body.gameObject.AddComponent<SpriteRenderer>(), body.gameObject.AddComponent<SpriteRenderer>() };
        body.circleCollider = body.gameObject.AddComponent<CircleCollider2D>();

        // The spriteRenderer and circleCollider fields are filled only after BodyStart.
        // Invisibility first comes between 7.9 s and 8.1 s, at alpha 0.3 with the collider off,
        // and it has ended by 10.1 s.
        Engine.Run(7.9f);
        Assert.True(body.circleCollider.enabled);
        Engine.Run(0.2f);
        Assert.All(body.spriteRenderer, sprite => Assert.Equal(0.3f, sprite.color.a));
        Assert.False(body.circleCollider.enabled);
        Engine.Run(2);
        Assert.All(body.spriteRenderer, sprite => Assert.Equal(1f, sprite.color.a));
        Assert.True(body.circleCollider.enabled);
    }

    [Fact]
    public void TheEnemyChasesThePlayerFacingItsWayAndStopsWhenFrozen()
    {
        Engine.Reset();
        GameObject player = new GameObject("Player") { tag = "Player" };
        EnemyMove enemy = Scene.Enemy(5, 1);
        float distance = Vector2.Distance(enemy.transform.position, player.transform.position);
        // The enemy starts at (5, 1) with the player at the origin, so every one of 30 frames must
        // bring it closer. Heading left turns its x scale to -1.
        for (int frame = 0; frame < 30; frame++)
        {
            Engine.Step();
            float now = Vector2.Distance(enemy.transform.position, player.transform.position);
            Assert.True(now < distance);
            distance = now;
        }
        Assert.Equal(-1f, enemy.transform.localScale.x);

        // Held still for exactly 30 frames, then it moves again within the next 6.
        enemy.Freeze(0.5f);
        Vector3 frozenAt = enemy.transform.position;
        Engine.Run(0.5f);
        Assert.Equal(frozenAt, enemy.transform.position);
        Engine.Run(0.1f);
        Assert.NotEqual(frozenAt, enemy.transform.position);

        Object.Destroy(player);
        // Destroy only queues the player, and this Step removes it at its end. With no player
        // left, the enemy stays still.
        Engine.Step();
        Vector3 alone = enemy.transform.position;
        Engine.Run(0.5f);
        Assert.Equal(alone, enemy.transform.position);
    }

    static TresureLeaderboard2 Leaderboard()
    {
        TresureLeaderboard2 leaderboard = new GameObject("Leaderboard").AddComponent<TresureLeaderboard2>();
        // Twelve rows, two more than the ten best, so the last two show "---".
        leaderboard.rankTexts = Enumerable.Range(0, 12).Select(i => new GameObject("Rank").AddComponent<TextMeshProUGUI>()).ToArray();
        leaderboard.finalScoreText = new GameObject("FinalScore");
        leaderboard.finalScoreText.AddComponent<TextMeshProUGUI>();
        Engine.Step();
        return leaderboard;
    }

    static string[] Rows(TresureLeaderboard2 leaderboard) => leaderboard.rankTexts.Select(row => row.text).ToArray();

    static string FinalScore(TresureLeaderboard2 leaderboard) => leaderboard.finalScoreText.GetComponent<TextMeshProUGUI>().text;

    [Fact]
    public void TheLeaderboardShowsTheBestTenSavedStagesAndRecordsARun()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        int[] saved = { 5, 0, 11, 1, 2, 3, 4, 6, 7, 8, 9, 10 };
        for (int i = 0; i < saved.Length; i++) PlayerPrefs.SetInt("Leaderboard_Time_" + i, saved[i]);
        PlayerPrefs.SetInt("Leaderboard_Count", saved.Length);

        TresureLeaderboard2 leaderboard = Leaderboard();
        // The saved stages are 0 to 11 in mixed order, so the rows read 11 stage down to 2 stage.
        // Before any run the final score is "0 STAGE".
        string[] best = Enumerable.Range(2, 10).Reverse().Select(stage => stage + " stage").ToArray();
        Assert.Equal(best.Concat(new[] { "---", "---" }), Rows(leaderboard));
        Assert.Equal("0 STAGE", FinalScore(leaderboard));

        leaderboard.StartRun(1);
        leaderboard.EndRun(1, 20);
        // The second EndRun belongs to a run never started, and the rows read as if only the first
        // counted: 21 stage tops them and 3 stage is tenth. The saved count stays 12.
        leaderboard.EndRun(2, 50);
        Assert.Equal("21 stage", Rows(leaderboard)[0]);
        Assert.Equal("3 stage", Rows(leaderboard)[9]);
        Assert.Equal("21 STAGE", FinalScore(leaderboard));
        Assert.Equal(12, PlayerPrefs.GetInt("Leaderboard_Count"));
        // A new leaderboard shows the same top row, read back from PlayerPrefs.
        Assert.Equal("21 stage", Rows(Leaderboard())[0]);
    }
}
