/*
 * Builds a ten-row leaderboard around the player's best score from randomly generated rivals,
 * using a web request only as a reachability check; the response body is never read. Show starts
 * the GetRank coroutine when the high score has changed or nothing has loaded yet. After a
 * successful request, RefreshData picks either a generic top ten or a window around the player,
 * and stores it in rankData. isDownloading is true while the request is in flight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public class RankUI : MonoBehaviour {
    //max score used for generate ranking data;
    const int maxScore = 33000;
    //max rank;
    const int maxRank = 33000;
	/// <summary>
	/// High score that rankData was last built from, so Show can skip rebuilding when it is
	/// unchanged.
	/// </summary>
	private int bestScore;
    [HideInInspector]
	public bool isDownloading;
	private bool isFirst=true;
    private string playerName="Player";
    [HideInInspector]
    public List<RankModel> rankData = new List<RankModel>();
    //Refresh rank
    public void Show()
	{
        playerName = Common.currentUser;
		//Updata score;
		if (bestScore!=Common.highScore||isFirst)
		{
			// Cleared when the coroutine ends, whether the request succeeded or failed.
			isDownloading=true;
			StartCoroutine(GetRank());
		}
	}
	IEnumerator  GetRank()
	{		
		WWW www = new WWW("http://www.microsoft.com");
		yield return www;
		// On failure isFirst stays true, so the next Show retries, and rankData keeps its old
		// rows.
		if (www.error == null)
        {
			RefreshData();
			isFirst=false;
        }
		isDownloading=false;
	}
	//Get rank data;
    void RefreshData()
    {
		bestScore=Common.highScore;
		// A score of zero or less has no place to rank, so a generic top ten is shown instead.
		if (bestScore<=0)
		{
			rankData=GetTop10();
		}
		else
		{			
        	rankData =GetRank(bestScore);
		}
    }
	//Generate rank data by player's score;
	List<RankModel> GetRank(int playerScore)
    {
		List<RankModel> ranks=new List<RankModel>();
		//add player rank;
        int playerRank=GetPlayerRank(playerScore);
		
	    RankModel model=new RankModel();
		model.isPlayer=true;
		model.playerName="You";
		model.rank=playerRank;
		model.score=playerScore;
		ranks.Add(model);
		int count=1200;
		int startScore=playerScore;
		
		// Spacing between neighbouring scores grows with the score: a score of 3300 gives
		// 1+3300*1200/33000 = 121.
		int step=(int)(1+playerScore*(long)count/maxRank);
		//add up rank;
		int upRankCount=playerRank>5?5:playerRank-1;
		for (int i = 0; i < upRankCount;i++)
		{
			model=new RankModel();
			model.isPlayer=false;
			model.playerName=Generate(step*100/count);
			model.rank=playerRank-i-1;
			// Scores build up cumulatively, so each higher row scores at least as much as the row
			// below it.
			startScore+=UnityEngine.Random.Range(0,step);
			model.score=startScore;
			ranks.Add(model);
		}
		//add down rank;
		startScore=playerScore;
		for (int i = 0; i < 10-upRankCount-1;i++)
		{
			model=new RankModel();
			model.isPlayer=false;
			model.playerName=Generate(step*100/count);
			model.rank=playerRank+1+i;
			startScore-=UnityEngine.Random.Range(0,step);
			model.score=startScore;
			ranks.Add(model);
		}
		ranks.Sort(new RankComparer());
		return ranks;
    }
	//Get the top ten;
	List<RankModel> GetTop10()
    {
		List<RankModel> ranks=new List<RankModel>();
		// The top score is whole days elapsed since a fixed start times 24, plus maxRank; each
		// following row drops by 0 to 699.
		int startScore=(int)(DateTime.Now-new DateTime(2015,9,1)).TotalDays*24+maxRank;
		for (int i = 0; i < 10;i++)
		{
			RankModel model=new RankModel();
			model.rank=i+1;
			model.playerName=Generate(0);
			startScore-=UnityEngine.Random.Range(0,700);
			model.score=startScore;
			ranks.Add(model);
		}
		ranks.Sort(new RankComparer());
		return ranks;
    }
	class RankComparer: IComparer<RankModel> {
    	public int Compare(RankModel left, RankModel right) {
        	if (left.rank<right.rank) {
            	return -1;
        	} else if (left.rank==right.rank) {
            	return 0;
        	} else {                
            	return 1;
        	}
    	}
	}
	//Get a random player name
	public string Generate(int playerNameValue)
	{
		// The range is 1 to 99, so a value of 10 returns "Player" for 9 of the 99 draws, and a
		// value of 0 never does.
		int randomNum=UnityEngine.Random.Range(1,100);
		if (randomNum<playerNameValue)
		{
			return "Player";
		}
		return Common.NAME[UnityEngine.Random.Range(0,Common.NAME.Length)];
	}
	//Get the player rank;
	int GetPlayerRank(int score)
	{
		// Because maxRank equals maxScore, this is 33000 minus the score: 32000 gives rank 1000,
		// and 40000 gives -7000, which is clamped to 1.
		int rank = (int)(maxRank - score * (long)maxRank / maxScore);
		return rank <= 0 ? 1 : rank;
	}
}
