/*
 * While a boss level runs, hits the boss bar each frame by Max × deltaTime ÷ music length, so a
 * full bar empties over one play of the track.
 */
using UnityEngine;

public class KillBossSkill : MonoBehaviour
{
    void Update()
    {
        if (LevelParserV3.LevelPlayer.Main.IsBoss && LevelParserV3.LevelPlayer.Main.LevelLaunched)
        {
            Debug.Log(BossHealthBar.Main.Max);
            Debug.Log(BossHealthBar.Main.Current);
            Debug.Log(Time.deltaTime);
            Debug.Log(Game.Music.Length);
            var damage = BossHealthBar.Main.Max * (Time.deltaTime / Game.Music.Length);
            Debug.Log(damage);
            BossHealthBar.Main.Hit(damage);
        }
    }
}
