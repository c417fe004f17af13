/*
 * Keeps the current game's score, the best score and the purchased multiplier index in the
 * persistent DataManager table. The current score is changed without saving, while the best score
 * and the multiplier index are written to PlayerPrefs when they change.
 */
using UnityEngine;

public class ScoreManager : DataManager<ScoreManager> {

    private const string LastScore = "LastScore";
    private const string MaxScore = "MaxScore";
    private const string ScoreMultiplier = "ScoreMultiplier";
	
    
    public void NewGame()
    {
        EventManager.Invoke(GameEvent.ScoreUpdated, 0);
        SetDataNonSerialized(LastScore, 0);
    }

	public void AddScore(int score)
	{
        int currentScore = (int) GetData<double>(LastScore);
        // The stored value is an index into GameConstants.ScoreMultipliers, so adding 10 at index
        // 1 adds 10 times the entry at position 1.
        currentScore += score * GameConstants.ScoreMultipliers[GetScoreMultiplier()];
        EventManager.Invoke(GameEvent.ScoreUpdated, currentScore);
        SetDataNonSerialized(LastScore, currentScore);
	}

    public int GetLastScore()
    {
        return (int) GetData<double>(LastScore);
    }

    public int GetMaxScore()
    {
		int lastScore = GetLastScore();
		int maxScore = (int)GetData<double>(MaxScore);
		int resultScore = maxScore;
		
		if(lastScore > maxScore)
		{
			resultScore = lastScore;
			// The best score only updates when it is read, and this saves the whole table.
			SetData(MaxScore, lastScore);
		}
        return resultScore;
    }

    public int GetScoreMultiplier()
    {
        return (int) GetData<double>(ScoreMultiplier);
    }

    public int IncreaseScoreMultiplier()
    {
        int scoreMultiplier = (int) GetData<double>(ScoreMultiplier);
        // Stops at the last index and returns the multiplier value, not the index.
        if (scoreMultiplier < GameConstants.ScoreMultipliers.Length - 1)
        {
            scoreMultiplier++;
        }
        SetData(ScoreMultiplier, scoreMultiplier);
	    return GameConstants.ScoreMultipliers[scoreMultiplier];
    }

    public void SetScoreMultiplier(int mult)
    {
        SetData(ScoreMultiplier, mult);
    }
}
