/*
 * Plays the fight loop of scene 2 through typed commands: walking, wave spawning from the pool at
 * the trigger range, player attacks and skills, the combo counter, and enemy chase, attack, death
 * and reuse. Each test logs in afresh in the constructor and then reads the state of the player,
 * the SpawnManager, the animators and the UI. Walking paths are timed in frames, so the asserted
 * hit points, positions and active flags hold only after those exact frame counts. Enemies taken
 * back by the pool are later handed out as the same objects, and later tests check that they come
 * back reset.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// Movement, spawning, attack and skills, combo, enemy AI and the pool in scene 2. The spawn
/// points stand at (-2, 0, 20) and (2, 0, 20), 15 units of trigger range around (0, 0, 20).
public class FightTests
{
    readonly GameObject m_Player;
    readonly SpawnManager m_Spawn;

    public FightTests()
    {
        Play.Login();
        m_Player = GameMgr.Instance.Player;
        m_Spawn = Object.FindObjectOfType<SpawnManager>();
    }

    /// <summary>
    /// Returns null for a parameter the animator has not set, which is how an enemy that was never
    /// hit shows a null Hit.
    /// </summary>
    static object Param(Component c, string name) => c.GetComponent<Animator>().parameters.TryGetValue(name, out object v) ? v : null;

    /// Walks to (-5, 0, 14): the first enemy comes to fight, the second stays around its spawn point.
    Enemy[] Approach()
    {
        Play.Run("axis Horizontal -1", "frames 50", "axis Horizontal 0", "axis Vertical 1", "frames 140", "axis Vertical 0", "frames 80");
        return m_Spawn.enemyList.Select(go => go.GetComponent<Enemy>()).ToArray();
    }

    [Fact]
    public void HoldingAnAxisMovesAndTurnsThePlayerAndLettingGoStopsIt()
    {
        Play.Run("axis Horizontal 1", "frames 11");
        Assert.True(m_Player.transform.position == new Vector3(1, 0, 0));
        Assert.True(m_Player.transform.forward == new Vector3(1, 0, 0));
        Assert.Equal(true, Param(m_Player.transform, "IsRun"));

        Play.Run("axis Horizontal 0", "frames 1");
        Vector3 stopped = m_Player.transform.position;
        Play.Run("frames 5");
        Assert.True(stopped == m_Player.transform.position);
        Assert.Equal(false, Param(m_Player.transform, "IsRun"));
    }

    [Fact]
    public void EnteringTheTriggerRangeSpawnsAWaveFromThePoolAndLeavingPutsItBack()
    {
        // After one unit in 11 frames, z is near 4.4 at frame 45, still over 15 from (0, 0, 20),
        // and near 5.9 by frame 60, inside the range.
        Play.Run("axis Vertical 1", "frames 45");
        Assert.Empty(m_Spawn.enemyList);
        Play.Run("frames 15");
        GameObject[] wave = m_Spawn.enemyList.ToArray();
        Assert.Equal(2, wave.Length);
        for (int i = 0; i < 2; i++)
        {
            Assert.True(wave[i].activeSelf);
            // Each enemy becomes a child of its spawn point and stands within 0.2 of it.
            Assert.Equal(m_Spawn.m_SpawnPoint[i], wave[i].transform.parent);
            Assert.InRange(Vector3.Distance(wave[i].transform.position, m_Spawn.m_SpawnPoint[i].position), 0, 0.2f);
        }

        // Backing out of the range deactivates the wave instead of destroying it.
        Play.Run("axis Vertical -1", "frames 20");
        Assert.All(wave, go => Assert.False(go.activeSelf));

        Play.Run("axis Vertical 1", "frames 30");
        // The same objects come back and the enemy manager still lists only two, so nothing new
        // was built.
        Assert.Equal(wave, m_Spawn.enemyList);
        Assert.All(wave, go => Assert.True(go.activeSelf));
        Assert.Equal(2, EnemyManager.Instance.m_EnemyGoList.Count);
    }

    [Fact]
    public void AttackAndSkillsHitEveryEnemyInRangeOnly()
    {
        Enemy[] enemies = Approach();
        Slider[] bars = GameObject.Find("Canvas/HpBarManager").GetComponentsInChildren<Slider>();
        // Turning the enemy to face +x shows that the knockback follows the player's forward (+z),
        // not the enemy's.
        enemies[0].transform.rotation = Quaternion.Euler(0, 90, 0);
        Vector3 before = enemies[0].transform.position;
        string printed = Play.Run("click Canvas/AttackButton");
        Vector3 knocked = enemies[0].transform.position - before;
        Assert.True(knocked.z > 0.06f && System.Math.Abs(knocked.x) < 0.001f, "knocked along the player's forward, not " + knocked);
        printed += Play.Run("frames 10");
        Assert.Contains("sound: Attack", printed);
        Assert.Equal(1, Param(m_Player.transform, "Attack"));
        // One attack takes 100 of 1000 hit points, and the bar reads 900 / 1000 = 0.9.
        Assert.Equal((900, 1, 0.9f), (enemies[0].m_EnemyHp, Param(enemies[0], "Hit"), bars[0].value));
        Assert.InRange(enemies[0].transform.position.y, 0.05f, 0.5f);
        Assert.True(GameObject.Find("HitEffect(Clone)"));
        Assert.Equal("100", Play.Get<Text>("Canvas/HUDText").text);
        Assert.Equal("1", Play.Get<Text>("Canvas/Combo/Number").text);
        // The second enemy is out of range, so its hit points, bar and Hit parameter stay as they
        // were.
        Assert.Equal((1000, null, 1f), (enemies[1].m_EnemyHp, Param(enemies[1], "Hit"), bars[1].value));

        Play.Run("press Canvas/Skill2Button");
        // Holding Skill2 deals another 200, taking the enemy from 900 to 800.
        Assert.Equal((true, 800), (Param(m_Player.transform, "Skill2"), enemies[0].m_EnemyHp));
        Play.Run("release Canvas/Skill2Button");
        Assert.Equal(false, Param(m_Player.transform, "Skill2"));
    }

    [Fact]
    public void ComboCountsHitsAndStartsAgainTwoSecondsAfterTheLast()
    {
        Approach();
        Transform combo = Engine.Find("Canvas/Combo", true).transform;
        Play.Run("click Canvas/AttackButton", "click Canvas/AttackButton", "frames 3");
        Assert.Equal("2", Play.Get<Text>("Canvas/Combo/Number").text);
        // Three frames after two hits, the combo display has moved from (1660, 840, 0) and its
        // scale is still rising toward 1.2.
        Assert.False(combo.position == new Vector3(1660, 840, 0));
        Assert.InRange(combo.localScale.x, 1.01f, 1.19f);
        Play.Run("frames 90");
        Assert.True(combo.localScale == new Vector3(1.2f, 1.2f, 1.2f));
        Assert.True(combo.gameObject.activeSelf);

        // About 100 frames after the last hit the combo hides, and the next hit starts the count
        // at 1 again.
        Play.Run("frames 10");
        Assert.False(combo.gameObject.activeSelf);
        Play.Run("click Canvas/AttackButton");
        Assert.True(combo.gameObject.activeSelf);
        Assert.Equal("1", Play.Get<Text>("Canvas/Combo/Number").text);
    }

    [Fact]
    public void EnemiesPatrolChaseAttackAndDieIntoThePool()
    {
        // This is Approach's path with only one frame of waiting, to catch the chaser still
        // running.
        Play.Run("axis Horizontal -1", "frames 50", "axis Horizontal 0", "axis Vertical 1", "frames 140", "axis Vertical 0", "frames 1");
        Enemy enemy = m_Spawn.enemyList[0].GetComponent<Enemy>();
        EnemyMove patrol = m_Spawn.enemyList[1].GetComponent<EnemyMove>();
        Assert.Equal((true, false), (Param(enemy, "IsRun"), Param(patrol, "IsRun")));
        // The patrolling enemy's m_EnemyBornPoint differs from its spawn point's position (2, 0,
        // 20).
        Assert.NotEqual(new Vector3(2, 0, 20), patrol.m_EnemyBornPoint);
        PlayerAttack player = m_Player.GetComponent<PlayerAttack>();
        // Waits, for at most 200 frames, for the first enemy hit.
        for (int i = 0; i < 200 && player.m_PlayerHp == 1000; i++) Play.Run("frames 1");
        // The first hit costs 20 and stops the chase; the next one lands between 71 and 80 frames
        // later.
        Assert.Equal((980, false), (player.m_PlayerHp, Param(enemy, "IsRun")));
        Play.Run("frames 70");
        Assert.Equal(980, player.m_PlayerHp);
        Play.Run("frames 10");
        Assert.Equal(960, player.m_PlayerHp);

        Slider bar = GameObject.Find("Canvas/HpBarManager").GetComponentsInChildren<Slider>()[0];
        // Ten hits of 100, each 40 frames apart, take the enemy from 1000 to 0.
        for (int i = 0; i < 10; i++) Play.Run("click Canvas/AttackButton", "frames 40");
        Assert.Equal((0, 10, true), (enemy.m_EnemyHp, Param(enemy, "Hit"), Param(enemy, "IsDead")));
        // Unity's bool operator on a destroyed Slider returns false, so the enemy's bar is gone.
        Assert.False(bar);
        Play.Run("click Canvas/AttackButton");
        // A dead enemy ignores further attacks: its hit points and Hit count stay put.
        Assert.Equal((0, 10), (enemy.m_EnemyHp, Param(enemy, "Hit")));
        GameObject hudText = GameObject.Find("Canvas/HpBarManager/HudText(Clone)");
        Play.Run("frames 55");
        // The floating damage text stays active for at least 55 frames and is hidden by 65.
        Assert.True(hudText.activeSelf);
        Play.Run("frames 10");
        Assert.False(hudText.activeSelf);
        float y = enemy.transform.position.y;
        Play.Run("frames 250");
        Assert.True(enemy.transform.position.y < y - 1);
        // The corpse sinks and is deactivated within 1000 more frames, by then below y = -5.
        for (int i = 0; i < 1000 && enemy.gameObject.activeSelf; i++) Play.Run("frames 1");
        Assert.False(enemy.gameObject.activeSelf);
        Assert.True(enemy.transform.position.y < -5);

        // Out of the trigger range and back: the pool hands the same enemy out alive again.
        Play.Run("axis Vertical -1", "frames 150", "axis Vertical 1", "frames 100", "axis Vertical 0");
        // Back in range, the pool hands the same enemy out again at 1000 with IsDead false and a
        // non-kinematic body.
        Assert.Equal((true, 1000, false, false), (enemy.gameObject.activeSelf, enemy.m_EnemyHp, Param(enemy, "IsDead"), enemy.GetComponent<Rigidbody>().isKinematic));
        // Both hit bars exist again and the same floating text object is active once more.
        Assert.Equal((2, true), (GameObject.Find("Canvas/HpBarManager").GetComponentsInChildren<Slider>().Length, hudText.activeSelf));
    }

    [Fact]
    public void TheYKeyPutsTheEnemiesBackIntoThePool()
    {
        Play.Run("axis Vertical 1", "frames 60", "axis Vertical 0");
        Assert.Equal(2, m_Spawn.enemyList.Count(go => go.activeSelf));
        // The Y key prints a line holding the asserted text and deactivates every listed enemy.
        Assert.Contains("Y收回", Play.Run("key Y"));
        Assert.All(m_Spawn.enemyList, go => Assert.False(go.activeSelf));
    }
}
