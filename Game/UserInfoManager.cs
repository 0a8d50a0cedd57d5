/*
 * Loads a list of score entries from the userInfoConfig config and, once per day, replaces their
 * scores with random values saved in PlayerPrefs. Awake sets the static instance, loads the list,
 * then decides what to do. On the same day as ChallengeManager.LoginTime it restores the saved
 * scores. On a refreshable new day it rolls new ones, and otherwise it restores again. The roll's
 * spread grows with ChallengeManager.LoginGameTimes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
/// <summary>
///  查看用户积分信息的管理器
/// </summary>
public class UserInfoManager: MonoBehaviour
{
	private const string	userListName = "userInfoConfig";
    public static UserInfoManager instance;
    private List<UserInfo> userList = new List<UserInfo>();
    private List<UserInfo> realUserInfo = new List<UserInfo>();
    /// <summary>
    /// Width of the random spread added to scores above 30. It stays 100 unless a refresh sets it
    /// from the login count.
    /// </summary>
    private int randomMaxNum = 100;

    private void Awake()
	{
		instance = this;
		LoadUserInfo();
		TryToResetUserList();
	}

    private void LoadUserInfo()
    {
        FileUtil.loadConfig(userListName, ref userList);
    }

	private void TryToResetUserList()
    {
        if (ChallengeManager.LoginTime == TimeManager.getTodayOfYear())
        {
            DonotRfreshList();
        }
        else if (TimeManager.canRefreshList())
        {
            ChallengeManager.LoginTime = TimeManager.getTodayOfYear();
            ChallengeManager.LoginGameTimes++;
            // The counter is incremented before the switch, so the first counted refresh gives 1
            // and a spread of 30, the second gives 60, and later ones give 100.
            switch (ChallengeManager.LoginGameTimes)
            {
                case 0:
                    break;
                case 1:
                    randomMaxNum = 30;
                    break;
                case 2:
                    randomMaxNum = 60;
                    break;
                default:
                    randomMaxNum = 100;
                    break;
            }
            ReSetList();
        }
        else
        {
            DonotRfreshList();
        }
    }

    private void ReSetList()
    {
        int _tempScore = 0;
        List<UserInfo> _tempList = new List<UserInfo>();
        for (int i = 0; i < userList.Count; i++)
        {
            // With a spread of 30, a score of 50 rolls 50 to 79, since the integer Range maximum
            // is exclusive. A score of 20 rolls 0 to 24, and exactly 30 takes the lower branch, 0
            // to 34. Rolls start from the config score, not the last saved one.
            if (userList[i].UserScore > 30)
            {
                _tempScore = Random.Range(userList[i].UserScore, userList[i].UserScore + randomMaxNum);
            }
            else
            {
                _tempScore = Random.Range(0, userList[i].UserScore + 5);
            }
            // The key joins nickname and ID as text, so "abc" with 7 gives "abc7". The restore
            // path reads the same key.
            PlayerPrefs.SetInt(userList[i].UserNickName + userList[i].UserID, _tempScore);
            userList[i].UserScore = _tempScore;
        }
    }

    private void DonotRfreshList()
    {
        int _tmepScore = 0;
        for (int i = 0;i < userList.Count; i++)
        {
            // A key that was never saved reads as 0.
            _tmepScore = PlayerPrefs.GetInt(userList[i].UserNickName + userList[i].UserID);
            userList[i].UserScore = _tmepScore;
        }
    }


    public List<UserInfo> GetUserInfoList()
    {
        // Returns the held list itself, so edits by callers change these scores. An empty list
        // gives null.
        if (userList != null && userList.Count > 0)
        {
            return userList;
        }
        return null;
    }

    public UserInfo GetUserInfoByID(int _id)
    {
        if (userList != null && userList.Count > 0)
        {
            for (int i = 0; i < userList.Count; i++)
            {
                // Matches _id against the list position, not the UserID field, so 0 returns the
                // first entry and an out-of-range value returns null.
                int idIndex = i;
                if (_id == idIndex)
                {
                    return userList[idIndex];
                }
            }
        }
        return null;
    }
}

public class UserInfo
{
    public int		UserID;
    public string	UserNickName;
    public int		UserScore;
    public string	UserIconName;

    public UserInfo() { }

    public UserInfo(int _userID, string _userName, int _score, string _userIcon)
    {
        UserID = _userID;
        UserNickName = _userName;
        UserScore = _score;
        UserIconName = _userIcon;
    }
}
