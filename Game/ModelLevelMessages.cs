/*
 * Data holders built from a level's full ModelLevelMessage. One is a failed challenge's result:
 * the number reached, the target icon, its unit, the level type and the time limit. Another is a
 * drop entry pairing an item with its chance. The third is the map's summary of a level: its
 * stars, the target text for them, its stamina cost, its gift pack reward and whether it is open.
 */
using Howell.dataTable;
using ruler.serverConnector;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChallengeFailedResultMessage 
{
    public int targetPoint;
    public String spriteName;
    public String Unit;
    public int gameType;
    public int time;

    public ChallengeFailedResultMessage(ModelLevelMessage message,int resultNum) 
    {
        // targetPoint is the resultNum passed in, not a field of the message.
        targetPoint = resultNum;
        spriteName = message.iconSpriteName;
        Unit = message.Unit;
        gameType = message.levelType;
        time = message.getLimitTime();
    }
}

public class DropItem
{
    public Item item;
    public float probality;

    public DropItem()
    { }
}

public class ModelLevelSimpleMessage 
{
    public int id;//levelID;
    public String iconSpriteName;
    public int starNumber;
    public String target;
    public int physicalConsumption;
    public List<Item> Gift_Package_Reward;
    public bool isOpen;
    public ModelLevelMessage Full_Message;

    public ModelLevelSimpleMessage(ModelLevelMessage message, int starNum)
    {
        id = message.levelID;
        iconSpriteName = message.iconSpriteName;
        starNumber = starNum;
        // The target text is asked for with this star count, so a different starNum can give
        // different text.
        target = message.getTargetDescription(starNum);
        physicalConsumption = message.physicalConsumption;
        Gift_Package_Reward = message.getGiftPackageReward();
        Full_Message = message;
        // A level is open when the next level to challenge is this one or later. With
        // NextChallengeLevel 5, levels 1 to 5 are open and level 6 is not.
        isOpen = ModelLevelCompleteManager.instance.NextChallengeLevel() >= id ? true : false;
    }
}
