/*
 * Counts down from 60 seconds each frame and writes the rounded remainder to a text. When the time
 * runs out, it stops and shows a final score built from the accumulated target score.
 */
using UnityEngine;
using TMPro;

public class GameManager : MonoBehaviour
{
    public TextMeshProUGUI countdownText; // 倒數計時文本
    public TextMeshProUGUI finalScoreText; // 最終分數文本
    private int targetScore; // 累計的目標分數
    private float countdownTime = 60f; // 倒數計時時間
    private bool isCountdownStopped = false; // 倒數中斷標記

    void Update()
    {
        if (!isCountdownStopped) // 檢查倒數是否中斷
        {
            // 減少倒數計時時間
            countdownTime -= Time.deltaTime;

            // 如果倒數計時時間小於0，結束計時
            if (countdownTime < 0f)
            {
                countdownTime = 0f;
                TimeOver();
            }

            // 更新倒數計時文本
            countdownText.text = countdownTime.ToString("F0");
        }
    }

    void TimeOver()
    {
        // Once this is set, Update no longer changes the timer or the text, so TimeOver runs only
        // once.
        isCountdownStopped = true; // 標記倒數中斷
        int finalScore = targetScore * (int)countdownTime; // 計算最終分數
        finalScoreText.text = "最終分數：" + finalScore.ToString(); // 顯示最終分數文本
    }

    public void AddTargetScore(int score)
    {
        targetScore += score; // 累計目標分數
    }
}
