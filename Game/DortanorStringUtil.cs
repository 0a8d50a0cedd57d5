/*
 * String helpers: a 32-digit binary view of an int in groups of four, and an int built from the
 * digit characters of a string.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

public class DortanorStringUtil
{
	/// <summary>
	/// One builder is shared by all calls and cleared at the start of each.
	/// </summary>
	private static StringBuilder strBuild = new StringBuilder();


	/// <summary>
	/// 显示二进制的字符串
	/// </summary>
	public static string ToBinaryString(int data)
	{
		strBuild.Length = 0;
		strBuild.Append(Convert.ToString(data, 2));
		if(strBuild.Length < 32){
			// Zeros are padded on the left up to 32 digits; negative ints already give 32 digits.
			strBuild = strBuild.Insert(0, 0.ToString("D" + (32 - strBuild.Length)));
		}
		// Inserting from position 28 down to 4 keeps the earlier positions valid, which gives
		// eight groups of four.
		for (int i = 7; i > 0; i--)
		{
			strBuild = strBuild.Insert(i*4,'-');
		}
		return strBuild.ToString();
	}

	/// <summary>
	/// 将字符串表达的数字，全部转化为int类型
	/// </summary>
	public static int ToInt(string str){
		if(str == null) return 0;
		if(str.Length == 0) return 0;
		char[] arr = str.ToCharArray();
		List<char> numChars = new List<char>();
		for(int i=0, iMax=arr.Length; i<iMax; i++)
		{
			if(char.IsNumber(arr[i]))
			{
				numChars.Add(arr[i]);
			}
		}
		if(numChars.Count == 0) return 0;
		// Digits are joined, so "a1b2" gives 12; a run too long for int makes int.Parse throw.
		return int.Parse(new string(numChars.ToArray()));
	}

}
