/*
 * Keeps ten high scores in descending order. A new score qualifies only if it beats the lowest
 * one, and inserting it overwrites that entry and re-sorts, so inserting 5 into 9..0 gives
 * 9,8,7,6,5,5,4,3,2,1.
 */
using System;

[System.Serializable]
public class ScoresSerializable
{
    // Serialized script for saving high scores
    public int[] highScores = { 9, 8, 7, 6, 5, 4, 3, 2, 1, 0 };

    public bool checkIfNewBest(int newScore)
    {
        Array.Sort(highScores);
        Array.Reverse(highScores);
        if (newScore > highScores[9])
        {
            // new high score
            return true;
        }
        return false;
    }

    public void insertNewScore(int newScore)
    {
        Array.Sort(highScores);
        Array.Reverse(highScores);
        highScores[9] = newScore;
        Array.Sort(highScores);
        Array.Reverse(highScores);
    }
}
