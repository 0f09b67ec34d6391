/*
 * Loads level thresholds from the Scripts/Level XML asset and maps an experience total to a level
 * and to the fraction of progress within that level. Init must run before any query. The queries
 * index the list directly, so they rely on it being non-empty and on levels being listed in
 * ascending Score order.
 */
using System;
using System.Collections;
using UnityEngine;


public class LevelDataScript
{
    private ArrayList arrLevelData = new ArrayList();

    public LevelDataScript() { }

    public void Init()
    {
        LoadLevelData();
    }

    /// <summary>
    /// Compares iId against the last loaded entry, so the list order, not the highest id, defines
    /// the last level.
    /// </summary>
    public bool IsLastLevel(Level lData)
    {
        Level lLast = (Level)( arrLevelData[arrLevelData.Count - 1] );
        if (lData.iId == lLast.iId) { return true; }
        return false;
    }

    /// <summary>
    /// Returns the first level whose Score is above iExp, so Score is the exclusive upper bound of
    /// a level. With scores 100 and 300, exp 99 gives the first level, exp 100 the second, and exp
    /// 500 also the second, through the last-entry fallback.
    /// </summary>
    public Level GetLevel(int iExp)
    {
        for (int i = 0; i < arrLevelData.Count; i++)
        {
            Level lData = (Level)arrLevelData[i];
            if (lData.iScore > iExp) { return lData; }
        }

        return (Level)(arrLevelData[arrLevelData.Count - 1]);
    }

    /// <summary>
    /// Finds the same level as GetLevel, then divides the progress past the previous threshold by
    /// the width of that band; the first level's band starts at zero. Example with scores 100 and
    /// 300 and exp 150: (150-100)/(300-100) = 0.25. Results above 1, which happen once exp passes
    /// the last threshold, are capped at 1; negative results are only logged.
    /// </summary>
    public float LevelRate(int iExp)
    {
        Level lData;
        int index = -1; 
        
        for(int i = 0; i < arrLevelData.Count; i++)
        {
            lData = (Level)arrLevelData[i];
            if(lData.iScore > iExp)
            {
                index = i;
                break;  
            }
        }

        if(index == -1){
            index = arrLevelData.Count - 1;
        }

        int iBefore = index - 1;
        int iComparedScore = 0;
        int iBeforeScore = 0;
        Level lBefore;
        Level lWant = (Level)arrLevelData[index];
        iComparedScore = lWant.iScore;
        
        //처음 레벨일 경우, iBefore 가 -1 이면 
        if (0 <= iBefore)
        {
            lBefore = (Level)arrLevelData[iBefore];
            iBeforeScore = lBefore.iScore;
        }

        int iPartToCompared = iExp - iBeforeScore;
        int iComparedToSection = iComparedScore - iBeforeScore;

        float fRate = (float)iPartToCompared / (float)iComparedToSection;

        if (1.0f < fRate) { fRate = 1.0f; }
        if ( 0 > fRate ) 
        {
            Debug.Log("ErrorExp:" + fRate.ToString() + "_" + iPartToCompared.ToString() + "_" + iComparedToSection.ToString());
        }
        return fRate;
    }

    private void LoadLevelData()
    {
        //Level 파일을 로드
        TextAsset data = (TextAsset)Resources.Load("Scripts/Level");
        string textFile = data.text;
        //textFile를 XML 파싱
        TinyXmlReader xReader = new TinyXmlReader(textFile);

        while (xReader.Read())
        {
            //level탭 시작일 경우
            if (xReader.tagName == "Level" && xReader.isOpeningTag)
            {
                Level level = new Level();
                //Level 탭의 끝까지 파싱
                while (xReader.Read("Level"))
                {
                    // Each child tag sets one field, and a repeated tag overwrites the earlier
                    // value; levels are appended in file order, which the queries depend on.
                    if (xReader.tagName == "Id" && xReader.isOpeningTag) { level.iId = Convert.ToInt32(xReader.content); }
                    if (xReader.tagName == "Name" && xReader.isOpeningTag) { level.strLevel = Convert.ToString(xReader.content); }
                    if (xReader.tagName == "Score" && xReader.isOpeningTag) { level.iScore = Convert.ToInt32(xReader.content); }
                    if (xReader.tagName == "PlusExp" && xReader.isOpeningTag)
                    {
                        level.fPlusExp = (float)Convert.ToDouble(xReader.content);
                    }
                    
                    if (xReader.tagName == "PlusHealth" && xReader.isOpeningTag)
                    {
                        level.fPlusHealth = (float)Convert.ToDouble(xReader.content);
                    }
                }

                arrLevelData.Add(level);
            }
        }
    }
}
