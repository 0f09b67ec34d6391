/*
 * Writes a zombie report to Contain.txt when Awake runs. For each set and stage it loads the text
 * asset "Scripts/Game/SetN/StageM" and parses it with TinyXmlReader. Each distinct pair of group
 * and id in a stage gets one line, with the energy, speed, attack and move values read from the
 * ZombieScript on the prefab "Game/ZombieTest/GroupG/ZombieI". Every line is also written to the
 * Unity log. ReadScoreXml only counts opening Zombie tags into m_iZombieCount, adding to the total
 * without resetting it.
 */
using UnityEngine;
using System.Collections;

public class TestScript : MonoBehaviour {

	// 몇명 나오는지 
	int m_iZombieCount = 0;
	
	/// <summary>
	/// The file writer is shared with ReadContainXml through its parameter; the using block
	/// disposes it when the loops end or throw.
	/// </summary>
	System.IO.TextWriter m_twFile;

	// Use this for initialization
	void Awake ()
	{
		LoadContainZombie();
	}
	
	void LoadContainZombie()
	{
		// Overwrites the file in the working directory each run; every stage file must exist or
		// Resources.Load returns null and this throws, the using still closing the file.
		m_twFile = new System .IO .StreamWriter ("Contain.txt");
	
		using( m_twFile )
		for(int i = 0 ; i < GameSetting.MAX_SET ; ++i)
		{
			for(int j = 0 ; j < GameSetting.MAX_GAMESTAGE ; ++j)
			{
				m_iZombieCount = 0;
				
				int iSet = i + 1;
				int iStage = j + 1;
				
				string strSet = iSet.ToString();
				
				string strScriptName = "Scripts/Game/Set" + strSet +"/Stage" + iStage.ToString();
				
				string strStage = "Set: " + iSet.ToString() + " Stage: " + iStage.ToString();
				
				// A header line such as "Set: 1 Stage: 3" comes before that stage's zombie lines.
				m_twFile.WriteLine(strStage);
				
				ReadContainXml(m_twFile, strScriptName);
				
				int iCheck = iStage;
				iCheck += (iSet - 1) * GameSetting.MAX_GAMESTAGE;
			}
		}
		
		m_twFile.Close();
	}
	
	void ReadContainXml(System.IO.TextWriter tw, string strFileName, int iReadCount = 0)
	{
		// Two parallel lists: arrCount holds each distinct zombie key, and arrContent holds the
		// report line at the same index.
		ArrayList arrCount = new ArrayList();
		ArrayList arrContent = new ArrayList();
		
		TextAsset textAsset = (TextAsset)Resources.Load(strFileName);
		string strXml = textAsset.text;
		TinyXmlReader xml = new TinyXmlReader(strXml);
		
		while(xml.Read())
		{
			if(xml.tagName == "Zombie" && xml.isOpeningTag)
			{
				int iGroup = 0;
				int iIndex = 0;
				string strZombieKind = string.Empty;
				// Reads the following tags while Read("Zombie") returns true. If a tag repeats,
				// the last group and id win; a missing one stays 0.
				while(xml.Read("Zombie"))
				{
					if(xml.tagName == "group" && xml.isOpeningTag == true)
					{
						// Convert.ToInt32 throws a FormatException if the content is not a whole
						// number.
						iGroup = System.Convert.ToInt32(xml.content);
					}
					if(xml.tagName == "id" && xml.isOpeningTag == true)
					{
						iIndex = System.Convert.ToInt32(xml.content);
					}
				}
				
				// The key looks like "group:2 Index:5", and only its first occurrence in the file
				// is reported.
				strZombieKind = "group:" + iGroup.ToString() + " Index:" + iIndex.ToString();
				
				// The lists are local, so duplicates are removed within one stage only; the same
				// zombie in another stage is reported again.
				if(arrCount.Contains(strZombieKind) == false)
				{
					arrCount.Add(strZombieKind);
					
					float fScale = 0;
					int iSpecial = 0;
					
					string strZombie = "Game/ZombieTest/Group" + iGroup.ToString() + "/Zombie"  + iIndex.ToString();
					
					// For example, Game/ZombieTest/Group2/Zombie5. If the prefab is missing,
					// Resources.Load returns null and GetComponent throws.
					GameObject objZombie = (GameObject)Resources.Load(strZombie);
					
					ZombieScript zombieScript = objZombie.GetComponent<ZombieScript>();
					
					string strContent = strZombieKind + 
						" Enegy:" + zombieScript.Energy.ToString() +
						" Speed:" + zombieScript.m_fTempSpeed.ToString() +
						" Attack:" + zombieScript.m_fAttackDamage.ToString() + 
						" Move:" + zombieScript.m_iTempMove.ToString();
					
					arrContent.Add(strContent);
					
				}
			}
		}
		
		// Logs and writes each distinct zombie once, in the order it first appears in the stage
		// file.
		for(int i = 0 ; i < arrCount.Count ; ++i)
		{
			Debug.Log( (string)arrContent[i] );
			tw.WriteLine((string)arrContent[i]);
		}
	}
	
	void LoadScoreScript()
	{
	}
	
	void ReadScoreXml(string strFileName, int iReadCount = 0)
	{
		TextAsset textAsset = (TextAsset)Resources.Load(strFileName);
		string strXml = textAsset.text;
		TinyXmlReader xml = new TinyXmlReader(strXml);
		
		while(xml.Read())
		{
			if(xml.tagName == "Zombie" && xml.isOpeningTag)
			{
				// Adds to the field without resetting it, so calling this on several files gives
				// their combined count.
				m_iZombieCount++;
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
