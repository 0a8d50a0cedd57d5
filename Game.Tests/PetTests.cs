// The pet in a run: an owned pet, shown by the level details, goes into level 1 and its bullets kill.
using UnityEngine;
using Xunit;

public class PetTests : EngineTest
{
    [Fact]
    public void TheOwnedPetGoesIntoTheRunAndItsBulletKillsAnEnemy()
    {
        ItemManager.instance.AddItem(31, 1); // pet 31 owned (the game sells it for money only)
        PlayerPrefs.SetInt("IsTutorial", 0); // a player past level 1's tutorial
        Program.Run(new[] { "wait 3", "tap SelectModelUI OnClickStart", "tap UIMain OnClickLevelMap", "tap LevelMapUI OnClickLevel 1",
            "tap ModelLevelShowPanel OnClickStartGame", "wait 2", "wait 2", "tap UISpeak OnClickNext", "tap UISpeak OnClickNext",
            "tap UISpeak OnClickNext", "swipe right 2.2", "wait 20" });
        Assert.Equal(0, PlayerControl.Instance.shipsContrl.petId);
        Assert.Equal(10, PetControl.instance.petAction.attack); // pet 31's attack at level 1
        Assert.Equal(1, GameDataManager.getVali(G_DataType.BASIC_SCORE)); // an enemy killed; the player never attacks
    }
}
