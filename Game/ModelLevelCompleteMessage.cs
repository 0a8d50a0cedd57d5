/*
 * One level's progress record (ID, whether it can be challenged, stars, best score) with a
 * comma-separated text form. ToString writes 'id,0|1,stars,score', the string constructor parses
 * that same layout back, and CompareTo orders records by level ID.
 */
using UnityEngine;
using System;

public class ModelLevelCompleteMessage : IComparable
{

		private int _levelID;
		private bool _canChallenge;
		private int _starNum;
		private int _bestScore;

		public ModelLevelCompleteMessage(int id,bool canChallenge)
		{
			_levelID=id;
			_canChallenge=canChallenge;
		}

		public int CompareTo(object obj)
		{
			ModelLevelCompleteMessage message=obj as ModelLevelCompleteMessage;
			if(message==null)
				throw new System.ArgumentException("obj");
			return this._levelID.CompareTo(message.LevelID);
		}

		public string ToString()
		{
			int canChallenge=_canChallenge?1:0;
			return _levelID+","+canChallenge+","+_starNum+","+_bestScore;
		}

		public string showMessage()
		{
			return "Is Level：" + _levelID + "\topened：" + _canChallenge + "\tObtained stars number：" + _starNum + "\tBest score：" + _bestScore;
		}

		public ModelLevelCompleteMessage(string message)
		{
			// Expects at least four fields: a shorter string throws IndexOutOfRangeException and a
			// non-number throws FormatException. Only "1" in the second field means true.
			string[] strArr=message.Split(new char[]{','});
			this._levelID=int.Parse(strArr[0]);
			this._canChallenge=strArr[1]=="1"?true:false;
			this._starNum=int.Parse(strArr[2]);
			this._bestScore=int.Parse(strArr[3]);
			this.showMessage();
		}

		
		public int LevelID 
		{
			get
			{
				return _levelID;
			}
			set
			{
				_levelID=value;
			}
		}
		public bool CanChallenge 
		{
			get
			{
				return _canChallenge;
			}
			set
			{
				_canChallenge=value;
			}
		}
		public int StarNum 
		{
			get
			{
				return _starNum;
			}
			set
			{
				_starNum=value;
			}
		}
		public int BestScore 
		{
			get
			{
				return _bestScore;
			}
			set
			{
				_bestScore=value;
			}
		}
}
