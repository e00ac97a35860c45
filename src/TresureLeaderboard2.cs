/*
 * Keeps a saved list of stage results in PlayerPrefs and shows the highest ten on text fields.
 * Start loads the saved records and draws the board. StartRun stores a team's start time. A later
 * EndRun for the same team turns its kill count into a stage, saves every record and redraws.
 * EndRun does nothing for a team that has no stored start.
 */
using TMPro;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class TresureLeaderboard2: MonoBehaviour
{
    [Header("タイムを表示するTextMeshPro（上位10件）")]
    public TextMeshProUGUI[] rankTexts;
    public AudioClip buttonSound;

    private AudioSource audioSource;
    private List<Record> records = new List<Record>();
    /// <summary>
    /// Only the first StartRun per team is stored. EndRun removes the entry, so the team can start
    /// again after it ends.
    /// </summary>
    private Dictionary<int, float> teamStartTimes = new Dictionary<int, float>();

    private SortMode currentMode = SortMode.Time;

    public GameObject finalScoreText;
    private int finalScore;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();

        LoadResults();
        UpdateLeaderboardUI();
    }
    void Update()
    {

    }

    private class Record
    {
        public int stage;
    }

    private void LoadResults()
    {
        records.Clear();
        // The count is written by SaveResults. Loaded entries with a stage of zero or less are
        // dropped.
        int count = PlayerPrefs.GetInt("Leaderboard_Count", 0);
        for (int i = 0; i < count; i++)
        {
            int stage = PlayerPrefs.GetInt("Leaderboard_Time_" + i, 0);
            if (stage > 0)
            {
                Record record = new Record
                {
                    stage = stage
                };

                records.Add(record);
            }
        }
    }

    public void StartRun(int teamId)
    {
        if (!teamStartTimes.ContainsKey(teamId))
        {
            teamStartTimes[teamId] = Time.time; // 現在時刻（ヨーイドン時点）を記録
        }
    }

    public void EndRun(int teamId,int killNumber)
    {
        if (teamStartTimes.ContainsKey(teamId))
        {
            // For example, killNumber 3 gives stage 4.
            int stage = killNumber+1;
            // キルした瞬間のステージレベル（敵を倒した時に kill+1 しているよね。そのままを記録）
            teamStartTimes.Remove(teamId);

            finalScore = stage;

            Record record = new Record
            {
                stage = stage
            };

            records.Add(record);
            SaveResults();
            UpdateLeaderboardUI();
        }
    }

    private void UpdateLeaderboardUI()
    {
        // まずstage合計スコアで降順に並べ、無駄による誤差を吸収
        // Only the display is cut to ten; every record stays saved.
        List<Record> sorted = records.OrderByDescending(r => r.stage).Take(10).ToList();

        // Fields past the number of sorted records show "---".
        for (int i = 0; i < rankTexts.Length; i++)
        {
            if (i < sorted.Count)
            {
                rankTexts[i].text = $"{sorted[i].stage} stage";
            }
            else
            {
                rankTexts[i].text = "---";
            }
        }

        // finalScore stays 0 until an EndRun in this session, so the first draw from Start shows
        // "0 STAGE".
        finalScoreText.GetComponent<TextMeshProUGUI>().text = finalScore.ToString() + " STAGE";
    }

    public void SaveResults()
    {
        // All records are rewritten from index 0. The saved count then limits how many entries
        // LoadResults reads back.
        for (int i = 0; i < records.Count; i++)
        {
            PlayerPrefs.SetInt("Leaderboard_Time_" + i, records[i].stage);
        }
        PlayerPrefs.SetInt("Leaderboard_Count", records.Count);
        PlayerPrefs.Save();
    }



    private enum SortMode
    {
        Time,
        Score
    }
}
