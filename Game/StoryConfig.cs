/*
 * Turns raw story config rows into dialogue arrays. StoryClass splits each StoryConfig string
 * field into parallel parts and builds one TalkContent per part. TalkContent parses the offset and
 * sound values and keeps the '#' sub-parts.
 */
using UnityEngine;

public class StoryClass{
	
	public int levelId;
	public int storyPosition;
	public TalkContent[] contentArry;

	public StoryClass(StoryConfig sc)
	{
		levelId = sc.levelID;
		storyPosition = sc.storyPosition;
		// Model IDs and role names are split on ',', while content, offsets and sounds are split
		// on '_'. A null field makes Split throw.
		string[] contentSplit = sc.storyContent.Split('_');
		string[] modeIdSplit = sc.modelIds.Split(',');
		string[] roleNameSplit = sc.RoleName.Split(',');
		string[] offsetSplit = sc.offset.Split('_');
		string[] soundSplit = sc.sounds.Split('_');
		// The five counts must all be equal, which the chained checks prove by transitivity. On
		// any mismatch, one error naming the field is logged and contentArry stays null.
		if(contentSplit.Length == modeIdSplit.Length)
		{
			if(offsetSplit.Length == modeIdSplit.Length)
			{
				if(offsetSplit.Length == soundSplit.Length)
				{
					if(soundSplit.Length == roleNameSplit.Length)
					{
						contentArry = new TalkContent[offsetSplit.Length];
						for (int j = 0; j < offsetSplit.Length; j++)
						{
							// Example: content "a_b", modelIds "3,4", names "x,y", offset "0_1.5"
							// and sounds "5#6_7" give two entries. The first has soundId 5 and
							// soundArry ["5","6"]. A non-numeric model ID makes int.Parse throw.
							contentArry[j] = new TalkContent(contentSplit[j],int.Parse(modeIdSplit[j]),offsetSplit[j],soundSplit[j],roleNameSplit[j]);
						}
					}
					else
					{
						Debug.LogError("剧情配置表 内容数量错了 是第"+levelId+"关位置"+storyPosition+"的数据 人物名字");
					}
				}
				else
				{
					Debug.LogError("剧情配置表 内容数量错了 是第"+levelId+"关位置"+storyPosition+"的数据 声音");
				}
			}
			else
			{
				Debug.LogError("剧情配置表 内容数量错了 是第"+levelId+"关位置"+storyPosition+"的数据 上下位置");
			}
		}
		else
		{
			Debug.LogError("剧情配置表 内容数量错了 是第"+levelId+"关位置"+storyPosition+"的数据 内容和模型ID");
		}
	}
}
public class StoryConfig{

	public int levelID;
	public int storyPosition;
	public string storyContent;
	public string modelIds;
	public string RoleName;
	public string offset;
	public string sounds;

}

/// <summary>
/// Holds one dialogue line: the speaker's model, name, vertical offset and sound IDs.
/// </summary>
public class TalkContent{
	
		public string   content		;
		public int      modelId               ;
		public string   RoleName    		 ; 
		public float    offset				 ; 
		public int      soundId             ; 
	public string[] contentArr;
	public string[] soundArry;
		
		/// <summary>
		/// float.Parse and int.Parse throw if off or the first '#' part of sou is not a plain
		/// number; content and sou are further split on '#' into contentArr and soundArry.
		/// </summary>
		public TalkContent(string con,int modelId,string off,string sou ,string roleName)
		{
			content = con;
	    contentArr = con.Split('#');
			this.modelId = modelId;
			offset = float.Parse(off);
			soundId = int.Parse(sou.Split('#')[0]);
	    soundArry = sou.Split('#');
			RoleName = roleName;
		}
}
